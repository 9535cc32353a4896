<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Edit_Num.aspx.cs" Inherits="Admin_YX_Product_Edit_Num" %>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改库存</title>
</head>
<body>
    <form id="form1" runat="server">
        库存：<asp:TextBox ID="Edit_Num" runat="server"></asp:TextBox>
        <asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click" />
    </form>
</body>
</html>
