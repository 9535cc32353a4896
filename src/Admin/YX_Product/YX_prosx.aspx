<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_prosx.aspx.cs" Inherits="Admin_YX_Product_YX_prosx" %>
<%@ Register Src="prosx.ascx" TagName="prosx" TagPrefix="uc1" %>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品参数</title>
</head>
<body>
    <a href="add.aspx">分类列表</a> |
    <a href="YX_prosx.aspx?YX_MID=<%= Convert.ToInt32(Request.QueryString["YX_MID"]) %>">参数列表</a>
    <a href="YX_prosx.aspx?YX_FS=Add&yx_mid=<%= Convert.ToInt32(Request.QueryString["YX_MID"]) %>">添加参数</a>
    <a href="YX_prosx.aspx?YX_FS=JXAdd&yx_mid=<%= Convert.ToInt32(Request.QueryString["YX_MID"]) %>">继承参数</a>
    <form id="form1" runat="server">
        <asp:Panel ID="Panel1" runat="server">
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False">
                <Columns>
                    <asp:BoundColumn DataField="YX_ID" HeaderText="ID"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="所属分类"><ItemTemplate><%# RetParent_Name(Convert.ToInt32(Eval("YX_classid"))) %></ItemTemplate></asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="参数名称"><ItemTemplate><%# Displaycsz(Convert.ToInt32(Eval("YX_ID")), Convert.ToInt32(Eval("YX_classid")), Eval("YX_name").ToString()) %></ItemTemplate></asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate>
                            <%# Displaydx(Convert.ToInt32(Eval("YX_ID")), Convert.ToInt32(Eval("YX_classid")), Convert.ToInt32(Eval("yx_check"))) %>
                            <a href="YX_editprosx.aspx?YX_id=<%# Eval("YX_ID") %>&YX_Mid=<%# Eval("YX_classid") %>">修改</a>
                            <a href="YX_prosx.aspx?YX_FS=Del&yx_id=<%# Eval("YX_ID") %>&YX_MID=<%# Eval("YX_classid") %>" onclick="return confirm('确定删除吗？')">删除</a>
                        </ItemTemplate>
                    </asp:TemplateColumn>
                </Columns>
            </asp:DataGrid>
            <asp:Label ID="Label1" runat="server"></asp:Label> <asp:Label ID="Label2" runat="server"></asp:Label>
            <asp:HyperLink ID="start" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
            <asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
            <asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic"></asp:DropDownList>
        </asp:Panel>
        <asp:Panel ID="Panel2" runat="server">
            名称：<asp:TextBox ID="YX_pp" runat="server"></asp:TextBox><br />
            所属参数：<uc1:prosx ID="prosx1" runat="server" /><br />
            <asp:HiddenField ID="HiddenField1" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
        </asp:Panel>
        <asp:Panel ID="Panel3" runat="server" Visible="false">
            继承分类：<asp:DropDownList ID="DropDownList1" runat="server"></asp:DropDownList>
            <asp:HiddenField ID="HiddenField2" runat="server" />
            <asp:Button ID="Button2" runat="server" Text="继承" OnClick="Button2_Click" />
        </asp:Panel>
    </form>
</body>
</html>
