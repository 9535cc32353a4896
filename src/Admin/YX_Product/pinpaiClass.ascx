<%@ Control Language="C#" AutoEventWireup="true" CodeFile="pinpaiClass.ascx.cs" Inherits="Admin_YX_Product_pinpaiClass" %>
<%= ClassList() %>
