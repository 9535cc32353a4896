<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_UDClass.aspx.cs" Inherits="Admin_YX_Product_YX_UDClass" %>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
