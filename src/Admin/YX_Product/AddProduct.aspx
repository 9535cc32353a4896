<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AddProduct.aspx.cs" Inherits="Admin_YX_Product_AddProduct" EnableEventValidation="false" %>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品管理</title>
    <script type="text/javascript">
        function load(id) {
            var x = new XMLHttpRequest();
            x.open("GET", "RetPinpai.aspx?state=" + id, true);
            x.onload = function () {
                var list = document.getElementById("DropDownList2"), rows = new DOMParser().parseFromString(x.responseText.replace(/^\uFEFF/, ""), "text/xml").getElementsByTagName("Table");
                list.options.length = 0;
                list.options.add(new Option("无品牌", "0"));
                for (var i = 0; i < rows.length; i++)
                    list.options.add(new Option(rows[i].getElementsByTagName("YX_PinPaiName")[0].textContent, rows[i].getElementsByTagName("YX_ID")[0].textContent));
            };
            x.send();
        }
        function search() {
            var f = document.form1;
            f.action = "AddProduct.aspx?YX_FS=Admin&YX_fla=<%= HttpUtility.UrlEncode(Request.QueryString["YX_fla"]) %>&classroot=" + f.classroot.value + "&pinpai=" + f.pinpai.value;
            f.submit();
        }
    </script>
</head>
<body>
    <a href="AddProduct.aspx">添加商品</a> |
    <a href="AddProduct.aspx?YX_FS=Admin&YX_fla=0">全部商品</a> <a href="AddProduct.aspx?YX_FS=Admin&YX_fla=1">已审核</a> <a href="AddProduct.aspx?YX_FS=Admin&YX_fla=2">未审核</a> |
    <a href="AddProduct.aspx?YX_FS=Admin&YX_fla=3">购买请求</a> <a href="AddProduct.aspx?YX_FS=Admin&YX_fla=4">未审核请求</a> <a href="AddProduct.aspx?YX_FS=Admin&YX_fla=5">已审核请求</a>
    <form id="form1" runat="server">
        <asp:Panel ID="Panel1" runat="server">
            货号：<asp:TextBox ID="CH1" runat="server"></asp:TextBox><br />
            名称：<asp:TextBox ID="CH2" runat="server"></asp:TextBox><br />
            关键字：<asp:TextBox ID="CH3" runat="server"></asp:TextBox><br />
            分类：<%= ss() %><br />
            品牌：<% binPinPai(); %><asp:DropDownList ID="DropDownList2" runat="server"></asp:DropDownList><br />
            <asp:CheckBox ID="CH14" runat="server" Text="赠送积分" /> <asp:CheckBox ID="CH15" runat="server" Text="推荐" />
            <asp:CheckBox ID="CH16" runat="server" Text="特价" /> <asp:CheckBox ID="CH17" runat="server" Text="新品" /><br />
            小图：<input type="text" name="imgUrl" id="imgUrl" /> <iframe src="YX_Upfile.aspx" height="40" width="400" frameborder="0"></iframe><br />
            大图：<input type="text" name="imgUrl2" id="imgUrl2" /> <iframe src="YX_Upfile2.aspx" height="40" width="400" frameborder="0"></iframe>
            <iframe src="YX_Upfile3.aspx" height="40" width="400" frameborder="0"></iframe><br />
            介绍：<asp:TextBox ID="CH6" runat="server" TextMode="MultiLine"></asp:TextBox><br />
            数量：<asp:TextBox ID="CH8" runat="server" Text="1"></asp:TextBox> 单位：<asp:TextBox ID="CH9" runat="server"></asp:TextBox><br />
            <asp:RadioButton ID="Tr" runat="server" GroupName="YnDs" Text="是" /> <asp:RadioButton ID="Fr" runat="server" GroupName="YnDs" Text="否" Checked="true" /><br />
            自定义字段：<%= Bindzd() %>
            <asp:TextBox ID="zdname1" runat="server"></asp:TextBox><asp:TextBox ID="zdvalue1" runat="server"></asp:TextBox><br />
            <asp:TextBox ID="zdname2" runat="server"></asp:TextBox><asp:TextBox ID="zdvalue2" runat="server"></asp:TextBox><br />
            <asp:TextBox ID="zdname3" runat="server"></asp:TextBox><asp:TextBox ID="zdvalue3" runat="server"></asp:TextBox><br />
            <asp:TextBox ID="zdname4" runat="server"></asp:TextBox><asp:TextBox ID="zdvalue4" runat="server"></asp:TextBox><br />
            <asp:TextBox ID="zdname5" runat="server"></asp:TextBox><asp:TextBox ID="zdvalue5" runat="server"></asp:TextBox><br />
            <asp:TextBox ID="zdname6" runat="server"></asp:TextBox><asp:TextBox ID="zdvalue6" runat="server"></asp:TextBox><br />
            <asp:TextBox ID="zdname7" runat="server"></asp:TextBox><asp:TextBox ID="zdvalue7" runat="server"></asp:TextBox><br />
            <asp:TextBox ID="zdname8" runat="server"></asp:TextBox><asp:TextBox ID="zdvalue8" runat="server"></asp:TextBox><br />
            <asp:TextBox ID="zdname9" runat="server"></asp:TextBox><asp:TextBox ID="zdvalue9" runat="server"></asp:TextBox><br />
            <asp:TextBox ID="zdname10" runat="server"></asp:TextBox><asp:TextBox ID="zdvalue10" runat="server"></asp:TextBox><br />
            限购：<asp:TextBox ID="CH10" runat="server" Text="0"></asp:TextBox>
            星级：<asp:DropDownList ID="CH11" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList><br />
            库存：<asp:TextBox ID="CH12" runat="server" Text="0"></asp:TextBox> 价格：<asp:TextBox ID="CH13" runat="server" Text="0"></asp:TextBox> 积分：<asp:TextBox ID="JF" runat="server"></asp:TextBox><br />
            会员折扣：<asp:Panel ID="Panel3" runat="server"></asp:Panel>
            <asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
        </asp:Panel>
        <asp:Panel ID="Panel2" runat="server">
            <%= ss1() %> <%= ss2() %> <input type="text" name="keyword" value="<%= HttpUtility.HtmlEncode(searchkey) %>" />
            <select name="searchtype"><option value="1">全部</option><option value="2"<%= Request["searchtype"] == "2" ? " selected" : "" %>>按ID</option><option value="3"<%= Request["searchtype"] == "3" ? " selected" : "" %>>按名称</option><option value="4"<%= Request["searchtype"] == "4" ? " selected" : "" %>>按会员</option>
                <option value="5"<%= Request["searchtype"] == "5" ? " selected" : "" %>>已审核</option><option value="6"<%= Request["searchtype"] == "6" ? " selected" : "" %>>未审核</option><option value="7"<%= Request["searchtype"] == "7" ? " selected" : "" %>>赠送积分</option><option value="8"<%= Request["searchtype"] == "8" ? " selected" : "" %>>推荐</option><option value="9"<%= Request["searchtype"] == "9" ? " selected" : "" %>>特价</option><option value="10"<%= Request["searchtype"] == "10" ? " selected" : "" %>>新品</option></select>
            <input type="button" value="搜索" onclick="search()" />
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
                <Columns>
                    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
                    <asp:BoundColumn DataField="YX_ID" HeaderText="ID"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_ProductName" HeaderText="名称"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="分类"><ItemTemplate><%# Ret_name(Convert.ToInt32(Eval("YX_Class"))) %></ItemTemplate></asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="品牌"><ItemTemplate><%# Ret_PinPai(Convert.ToInt32(Eval("YX_PinPai"))) %></ItemTemplate></asp:TemplateColumn>
                    <asp:BoundColumn DataField="YX_Spic" HeaderText="图片"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="会员"><ItemTemplate><%# Ret_User(Convert.ToInt32(Eval("yx_userid"))) %></ItemTemplate></asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="库存"><ItemTemplate><a href="Edit_Num.aspx?YX_FS=Admin_KC&YX_MID=<%# Eval("YX_ID") %>"><%# Eval("YX_KcNum") %></a></ItemTemplate></asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="属性">
                        <ItemTemplate>
                            <a href="YX_Edit_Pro.aspx?YX_MID=<%# Eval("YX_ID") %>"><%# Ret_stat(Convert.ToInt32(Eval("YX_Sm")), "积分") %> <%# Ret_stat(Convert.ToInt32(Eval("YX_Tj")), "推荐") %> <%# Ret_stat(Convert.ToInt32(Eval("YX_TPrice")), "特价") %> <%# Ret_stat(Convert.ToInt32(Eval("YX_Display")), "新品") %></a>
                        </ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="审核">
                        <ItemTemplate>
                            <asp:CheckBox ID="Veri" runat="server" Enabled="false" Checked='<%# RetBool(Convert.ToInt32(Eval("YX_Veri"))) %>' />
                            <%# Ret_stat(Convert.ToInt32(Eval("YX_Veri"))) %> <a href="AddProduct.aspx?fsh=<%# Eval("YX_ID") %>&fver=<%# Eval("YX_Veri") %>"><%# Ret_stat1(Convert.ToInt32(Eval("YX_Veri"))) %></a>
                        </ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="Edit_Num.aspx?YX_FS=Del&YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除吗？')">删除</a></ItemTemplate></asp:TemplateColumn>
                </Columns>
            </asp:DataGrid>
            <asp:DropDownList ID="DropDownList1" runat="server">
                <asp:ListItem Value="0">审核</asp:ListItem><asp:ListItem Value="10">取消审核</asp:ListItem><asp:ListItem Value="1">删除</asp:ListItem>
                <asp:ListItem Value="2">赠送积分</asp:ListItem><asp:ListItem Value="3">取消赠送积分</asp:ListItem><asp:ListItem Value="4">特价</asp:ListItem><asp:ListItem Value="5">取消特价</asp:ListItem>
                <asp:ListItem Value="6">推荐</asp:ListItem><asp:ListItem Value="7">取消推荐</asp:ListItem><asp:ListItem Value="8">清空所有商品</asp:ListItem><asp:ListItem Value="9">全部审核</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" /><br />
            <asp:Label ID="Label1" runat="server"></asp:Label> <asp:Label ID="Label2" runat="server"></asp:Label>
            <asp:HyperLink ID="start" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
            <asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
            <asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic"></asp:DropDownList>
        </asp:Panel>
        <asp:Panel ID="Panel4" runat="server">
            <asp:DataGrid ID="dg2" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg2_ItemDataBound">
                <Columns>
                    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
                    <asp:BoundColumn DataField="YX_ID" HeaderText="ID"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_ProductName" HeaderText="名称"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="分类"><ItemTemplate><%# Ret_name(Convert.ToInt32(Eval("YX_Class"))) %></ItemTemplate></asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="会员"><ItemTemplate><%# Ret_User(Convert.ToInt32(Eval("yx_userid"))) %></ItemTemplate></asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="审核">
                        <ItemTemplate><%# Ret_stat(Convert.ToInt32(Eval("YX_Veri"))) %> <a href="AddProduct.aspx?bsh=<%# Eval("YX_ID") %>&bver=<%# Eval("YX_Veri") %>"><%# Ret_stat1(Convert.ToInt32(Eval("YX_Veri"))) %></a></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="Edit_Num.aspx?YX_FS=Del1&YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除吗？')">删除</a></ItemTemplate></asp:TemplateColumn>
                </Columns>
            </asp:DataGrid>
            <asp:DropDownList ID="DropDownList4" runat="server">
                <asp:ListItem Value="0">审核</asp:ListItem><asp:ListItem Value="1">取消审核</asp:ListItem><asp:ListItem Value="2">删除</asp:ListItem>
                <asp:ListItem Value="3">清空所有请求</asp:ListItem><asp:ListItem Value="4">全部审核</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="Button3" runat="server" Text="执行" OnClick="Button3_Click" /><br />
            <asp:Label ID="Label3" runat="server"></asp:Label> <asp:Label ID="Label4" runat="server"></asp:Label>
            <asp:HyperLink ID="start1" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="prev1" runat="server">上一页</asp:HyperLink>
            <asp:HyperLink ID="next1" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="max1" runat="server">尾页</asp:HyperLink>
            <asp:DropDownList ID="iPage1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic"></asp:DropDownList>
        </asp:Panel>
    </form>
</body>
</html>
