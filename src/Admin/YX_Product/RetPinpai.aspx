<%@ Page Language="C#" AutoEventWireup="true" CodeFile="RetPinpai.aspx.cs" Inherits="Admin_YX_Product_RetPinpai" %>
