<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_editprosx.aspx.cs" Inherits="Admin_YX_Product_YX_editprosx" %>
<%@ Register Src="prosx.ascx" TagName="prosx" TagPrefix="uc1" %>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改参数</title>
</head>
<body>
    <form id="form1" runat="server">
        名称：<asp:TextBox ID="TextBox1" runat="server"></asp:TextBox><br />
        所属参数：<uc1:prosx ID="prosx1" runat="server" /><br />
        <asp:HiddenField ID="HiddenField1" runat="server" />
        <asp:HiddenField ID="HiddenField2" runat="server" />
        <asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click1" />
    </form>
</body>
</html>
