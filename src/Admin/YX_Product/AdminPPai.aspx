<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AdminPPai.aspx.cs" Inherits="Admin_YX_Product_AdminPPai" %>
<%@ Register Src="pinpaiClass.ascx" TagName="pinpaiClass" TagPrefix="uc1" %>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>品牌管理</title>
</head>
<body>
    <a href="AdminPPai.aspx">品牌列表</a> | <a href="AdminPPai.aspx?YX_FS=Add">添加品牌</a>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:Panel ID="Panel1" runat="server">
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False">
                <Columns>
                    <asp:BoundColumn DataField="YX_PinPaiName" HeaderText="品牌名称"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="所属分类">
                        <ItemTemplate><%# RetParent_Name(Convert.ToInt32(Eval("YX_ClassID"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="标志">
                        <ItemTemplate><img src="../../<%# Eval("YX_pinpaipic") %>" height="30" alt="<%# Eval("YX_pinpaipic") %>" /></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="推荐">
                        <ItemTemplate><%# Convert.ToInt32(Eval("YX_panpaitj")) == 1 ? "是" : "否" %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate>
                            <a href="YX_EditPinPai.aspx?YX_MID=<%# Eval("YX_ID") %>">修改</a>
                            <a href="AdminPPai.aspx?YX_FS=Del&YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除吗？')">删除</a>
                        </ItemTemplate>
                    </asp:TemplateColumn>
                </Columns>
            </asp:DataGrid>
            <asp:Label ID="Label1" runat="server"></asp:Label> <asp:Label ID="Label2" runat="server"></asp:Label>
            <asp:HyperLink ID="start" runat="server">首页</asp:HyperLink>
            <asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
            <asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink>
            <asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
            <asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic"></asp:DropDownList>
        </asp:Panel>
        <asp:Panel ID="Panel2" runat="server">
            品牌名称：<asp:TextBox ID="YX_pp" runat="server"></asp:TextBox><br />
            所属分类：<uc1:pinpaiClass ID="pinpaiClass1" runat="server" /><br />
            品牌标志：<asp:FileUpload ID="photo" runat="server" /><br />
            是否推荐：<asp:RadioButton ID="RadioButton1" runat="server" GroupName="tj" Text="是" />
            <asp:RadioButton ID="RadioButton2" runat="server" GroupName="tj" Text="否" Checked="true" /><br />
            品牌介绍：<asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine"></asp:TextBox><br />
            <asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
        </asp:Panel>
    </form>
</body>
</html>
