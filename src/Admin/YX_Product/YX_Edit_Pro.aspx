<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_Edit_Pro.aspx.cs" Inherits="Admin_YX_Product_YX_Edit_Pro" %>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品属性</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:CheckBox ID="CH14" runat="server" Text="赠送积分" /> <asp:CheckBox ID="CH15" runat="server" Text="精选" />
        <asp:CheckBox ID="CH16" runat="server" Text="推荐" /> <asp:CheckBox ID="CH17" runat="server" Text="新品" />
        <asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" />
    </form>
</body>
</html>
