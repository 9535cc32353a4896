<%@ Page Language="C#" AutoEventWireup="true" CodeFile="add.aspx.cs" Inherits="Admin_YX_Product_add" %>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品分类</title>
</head>
<body>
    <a href="add.aspx">分类列表</a> | <a href="add.aspx?action=add">添加分类</a>
    <form method="get" action="add.aspx">
        <input type="text" name="keyword" />
        <select name="searchtype"><option value="1">按ID</option><option value="2">按名称</option></select>
        <input type="submit" value="搜索" />
    </form>
    <form id="form1" runat="server">
        <asp:Panel ID="Panel1" runat="server">
            分类名称：<asp:TextBox ID="ClassName" runat="server"></asp:TextBox><br />
            所属分类：<br />
            <%= ss1().Replace("classroot2", "classroot") %><br />
            <asp:Button ID="Button2" runat="server" Text="添加" OnClick="Button1_Click2" />
        </asp:Panel>
        <asp:Panel ID="Panel2" runat="server">
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False">
                <Columns>
                    <asp:TemplateColumn HeaderText="分类">
                        <ItemTemplate><%# strclass(Convert.ToInt32(Eval("YX_ID"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate>
                            <a href="add.aspx?action=add&yx_id=<%# Eval("YX_ID") %>">添加子类</a>
                            <a href="YX_EditClass.aspx?YX_MID=<%# Eval("YX_ID") %>">修改</a>
                            <a href="add.aspx?action=move&yx_id=<%# Eval("YX_ID") %>">移动</a>
                            <a href="add.aspx?action=uporder&yx_id=<%# Eval("YX_ID") %>">上移</a>
                            <a href="add.aspx?action=down&yx_id=<%# Eval("YX_ID") %>">下移</a>
                            <a href="YX_UDClass.aspx?Dic=Up&YX_MID=<%# Eval("YX_ID") %>">向上</a>
                            <a href="YX_UDClass.aspx?Dic=Down&YX_MID=<%# Eval("YX_ID") %>">向下</a>
                            <a href="add.aspx?action=del&yx_id=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除吗？')">删除</a>
                            <a href="YX_prosx.aspx?YX_MID=<%# Eval("YX_ID") %>">参数</a>
                            <%# Channel(Convert.ToInt32(Eval("YX_ID"))) %>
                        </ItemTemplate>
                    </asp:TemplateColumn>
                </Columns>
            </asp:DataGrid>
        </asp:Panel>
        <asp:Panel ID="Panel3" runat="server">
            当前分类：<asp:Label ID="lm" runat="server"></asp:Label><br />
            所在位置：<asp:Label ID="sslm" runat="server"></asp:Label><br />
            移动到：<br />
            <asp:Label ID="Label3" runat="server"></asp:Label><br />
            <asp:HiddenField ID="HiddenField1" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="移动" OnClick="Button1_Click" />
        </asp:Panel>
        <asp:Panel ID="panel4" runat="server" Visible="false">
            <asp:HiddenField ID="YX_id" runat="server" />
            频道：<%= SelectChannel() %>
            <asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" />
        </asp:Panel>
    </form>
</body>
</html>
