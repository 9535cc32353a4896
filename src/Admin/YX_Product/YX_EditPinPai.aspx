<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_EditPinPai.aspx.cs" Inherits="Admin_YX_Product_YX_EditPinPai" %>
<%@ Register Src="pinpaiClass.ascx" TagName="pinpaiClass" TagPrefix="uc1" %>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改品牌</title>
</head>
<body>
    <a href="AdminPPai.aspx">品牌列表</a>
    <form id="form1" runat="server" enctype="multipart/form-data">
        品牌名称：<asp:TextBox ID="TextBox1" runat="server"></asp:TextBox><br />
        所属分类：<uc1:pinpaiClass ID="pinpaiClass1" runat="server" /><br />
        品牌标志：<asp:TextBox ID="imgUrl" runat="server"></asp:TextBox> <asp:Image ID="Image" runat="server" /><br />
        新标志：<asp:FileUpload ID="photo" runat="server" /><br />
        是否推荐：<asp:RadioButton ID="RadioButton1" runat="server" GroupName="tj" Text="是" />
        <asp:RadioButton ID="RadioButton2" runat="server" GroupName="tj" Text="否" /><br />
        品牌介绍：<asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine"></asp:TextBox><br />
        <asp:HiddenField ID="HiddenField1" runat="server" />
        <asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click1" />
    </form>
</body>
</html>
