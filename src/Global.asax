<%@ Application Language="C#" %>
<script runat="server">
    void Application_Start(object sender, EventArgs e)
    {
        Application["http"] = new DrabeTra.SolsaLio_DB().System_Http();
    }
</script>
