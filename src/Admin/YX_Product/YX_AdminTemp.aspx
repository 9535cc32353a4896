<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_AdminTemp.aspx.cs" Inherits="Admin_YX_Product_YX_AdminTemp" ValidateRequest="false" %>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
</head>
<body>
    <a href="YX_AdminTemp.aspx">模板列表</a> | <a href="YX_AdminTemp.aspx?YX_FS=Add">添加模板</a>
    <form id="form1" runat="server">
        <asp:Panel ID="Panel1" runat="server">
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
                <Columns>
                    <asp:BoundColumn DataField="yx_skinname" HeaderText="模板名称"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="是否默认"><ItemTemplate><%# SelRank(Convert.ToInt32(Eval("YX_default"))) %></ItemTemplate></asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate>
                            <a href="YX_AdminTemp.aspx?YX_FS=Edit&YX_MID=<%# Eval("YX_id") %>">修改</a>
                            <a href="YX_AdminTemp.aspx?YX_FS=SZ&YX_MID=<%# Eval("YX_id") %>">设为默认</a>
                            <a href="YX_AdminTemp.aspx?YX_FS=Del&YX_MID=<%# Eval("YX_id") %>" onclick="return confirm('确定删除吗？')">删除</a>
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
            模板名称：<asp:TextBox ID="TextBox1" runat="server"></asp:TextBox><br />
            模板内容：<asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="10" Columns="60"></asp:TextBox><br />
            <asp:HiddenField ID="HiddenField1" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="保存" OnClick="botton_Click" />
        </asp:Panel>
    </form>
</body>
</html>
