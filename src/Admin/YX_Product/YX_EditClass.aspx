<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_EditClass.aspx.cs" Inherits="Admin_YX_Product_YX_EditClass" %>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
</head>
<body>
    <a href="add.aspx">分类列表</a>
    <form id="form1" runat="server">
        分类名称：<asp:TextBox ID="ClassName" runat="server"></asp:TextBox><br />
        所属分类：<%# ss() %><br />
        关键字：<asp:TextBox ID="Keys_Words" runat="server"></asp:TextBox><br />
        分类说明：<textarea id="content1" runat="server" rows="5" cols="50"></textarea><br />
        <asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" />
    </form>
</body>
</html>
