<%@ Control Language="C#" AutoEventWireup="true" CodeFile="prosx.ascx.cs" Inherits="Admin_YX_Product_prosx" %>
<%= ProsxList() %>
