<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_Upfile3.aspx.cs" Inherits="Admin_YX_Product_YX_UpFile3" %>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:FileUpload ID="FileUpload1" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
    </form>
</body>
</html>
