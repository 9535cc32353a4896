using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Site;

[Collection("site")]
public class CategoryTests
{
    readonly Site site;
    public CategoryTests(Site site) { this.site = site; }

    [Fact]
    public void TreeListsChildrenUnderTheirParentAndSearchFindsOneById()
    {
        int phone = site.AddCategory("C1手机");
        site.AddCategory("C1家电");
        site.AddCategory("C1智能手机", phone);
        var tree = site.Tree();
        Assert.Equal(tree.IndexOf("C1手机") + 1, tree.IndexOf("C1智能手机"));
        Assert.True(tree.IndexOf("C1家电") > tree.IndexOf("C1智能手机"));
        var found = site.Get("add.aspx?keyword=" + phone + "&searchtype=1");
        Assert.Contains("C1手机(1)", found);
        Assert.DoesNotContain("C1家电", found);
        var byName = site.Get("add.aspx?keyword=C1智能&searchtype=2");
        Assert.Contains("C1智能手机", byName);
        Assert.DoesNotContain("C1家电", byName);
    }

    [Fact]
    public void AddRefusesAnEmptyNameAndASiblingsName()
    {
        int parent = site.AddCategory("C2数码");
        site.AddCategory("C2相机", parent);
        Assert.Contains("名称不能为空", site.Post("add.aspx?action=add", Form("ClassName", "", "classroot", "0", "Button2", "添加")));
        Assert.Contains("已经存在一级栏目", site.Post("add.aspx?action=add", Form("ClassName", "C2数码", "classroot", "0", "Button2", "添加")));
        Assert.Contains("中已经存在子栏目", site.Post("add.aspx?action=add", Form("ClassName", "C2相机", "classroot", parent.ToString(), "Button2", "添加")));
        Assert.Contains("中已经存在子栏目", site.Post("add.aspx?action=add", Form("ClassName", "c2相机 ", "classroot", parent.ToString(), "Button2", "添加")));
        var tree = site.Tree();
        Assert.Single(tree, "C2数码");
        Assert.Single(tree, "C2相机");
        Assert.DoesNotContain("", tree);
        Assert.Contains("C2数码(1)", site.Get("add.aspx"));
    }
}

[Collection("site")]
public class CategoryActionTests
{
    readonly Site site;
    public CategoryActionTests(Site site) { this.site = site; }

    string Move(int id, int to)
    {
        return site.Post("add.aspx?action=move&yx_id=" + id, Form("classroot2", to.ToString(), "Button1", "移动"));
    }

    [Fact]
    public void MoveTakesDescendantsAlongAndRefusesItselfOrItsOwnChild()
    {
        int root = site.AddCategory("C3服装");
        int child = site.AddCategory("C3男装", root);
        int grandchild = site.AddCategory("C3衬衫", child);
        int other = site.AddCategory("C3鞋帽", site.AddCategory("C3配饰"));
        Assert.Contains("移动成功", Move(child, 0));
        var tree = site.Tree();
        Assert.Equal(tree.IndexOf("C3男装") + 1, tree.IndexOf("C3衬衫"));
        Assert.Contains("C3服装(0)", site.Get("add.aspx"));
        Assert.Equal("0|0", site.Sql("select YX_ParentID, YX_DePath from YX_ProductClass where YX_ID=" + child));
        Assert.Contains("移动成功", Move(child, other));
        tree = site.Tree();
        Assert.Equal(new[] { "C3配饰", "C3鞋帽", "C3男装", "C3衬衫" }, tree.Skip(tree.IndexOf("C3配饰")).Take(4));
        Assert.Equal("2|0," + site.CategoryId("C3配饰") + "," + other + "|3|0," + site.CategoryId("C3配饰") + "," + other + "," + child, site.Sql("select a.YX_DePath, a.YX_ParentPath, b.YX_DePath, b.YX_ParentPath from YX_ProductClass a, YX_ProductClass b where a.YX_ID=" + child + " and b.YX_ID=" + grandchild));
        Assert.Contains("所属栏目不能为自己", Move(other, other));
        Assert.Contains("下属栏目作为所属栏目", Move(other, child));
        Assert.Contains("下属栏目作为所属栏目", Move(child, grandchild));
        Assert.Equal(tree, site.Tree());
    }

    (int parent, int a, int b, int c) Siblings(string prefix)
    {
        int parent = site.AddCategory(prefix + "父");
        int a = site.AddCategory(prefix + "A", parent);
        site.AddCategory(prefix + "A子", a);
        int b = site.AddCategory(prefix + "B", parent);
        int c = site.AddCategory(prefix + "C", parent);
        return (parent, a, b, c);
    }

    List<string> Order(string prefix)
    {
        return site.Tree().Where(n => n.StartsWith(prefix) && n != prefix + "父").ToList();
    }

    [Fact]
    public void UpAndDownMoveAmongSiblingsWithTheirChildren()
    {
        var s = Siblings("C4");
        Assert.Contains("修改成功", site.Get("add.aspx?action=uporder&yx_id=" + s.c));
        Assert.Equal(new[] { "C4A", "C4A子", "C4C", "C4B" }, Order("C4"));
        Assert.Contains("修改成功", site.Get("add.aspx?action=down&yx_id=" + s.a));
        Assert.Equal(new[] { "C4C", "C4A", "C4A子", "C4B" }, Order("C4"));
        Assert.Contains("你已经在最顶级", site.Get("add.aspx?action=uporder&yx_id=" + s.c));
        Assert.Contains("你已经在最下级", site.Get("add.aspx?action=down&yx_id=" + s.b));
        Assert.Equal(new[] { "C4C", "C4A", "C4A子", "C4B" }, Order("C4"));
    }

    [Fact]
    public void UDClassMovesAmongSiblingsAndGoesBack()
    {
        var s = Siblings("C5");
        string answer = site.Get("YX_UDClass.aspx?Dic=Up&YX_MID=" + s.c, "add.aspx");
        Assert.Contains("操作成功", answer);
        Assert.Contains("add.aspx", answer);
        Assert.Equal(new[] { "C5A", "C5A子", "C5C", "C5B" }, Order("C5"));
        site.Get("YX_UDClass.aspx?Dic=Down&YX_MID=" + s.a, "add.aspx");
        Assert.Equal(new[] { "C5C", "C5A", "C5A子", "C5B" }, Order("C5"));
        site.Get("YX_UDClass.aspx?Dic=Up&YX_MID=" + s.c, "add.aspx");
        Assert.Equal(new[] { "C5C", "C5A", "C5A子", "C5B" }, Order("C5"));
    }

    [Fact]
    public void DeleteTakesALeafOutOfItsSiblingsAndRefusesOneWithChildren()
    {
        var s = Siblings("C6");
        Assert.Contains("你所删栏目下还有子栏目，请先删除子栏目!", site.Get("add.aspx?action=del&yx_id=" + s.a));
        Assert.Contains("删除成功!", site.Get("add.aspx?action=del&yx_id=" + s.b));
        Assert.Equal(new[] { "C6A", "C6A子", "C6C" }, Order("C6"));
        Assert.Contains("C6父(2)", site.Get("add.aspx"));
        site.Get("add.aspx?action=uporder&yx_id=" + s.c);
        Assert.Equal(new[] { "C6C", "C6A", "C6A子" }, Order("C6"));
    }

    [Fact]
    public void HomePageFlagTogglesAndChannelIsStored()
    {
        int id = site.AddCategory("C7首页");
        string link = "action=Defaultn&yx_id=" + id;
        site.Get("add.aspx?action=Defaulty&yx_id=" + id);
        Assert.Contains(link, site.Get("add.aspx"));
        site.Get("add.aspx?" + link);
        Assert.DoesNotContain(link, site.Get("add.aspx"));
        string page = site.Get("add.aspx?action=Channel&yx_id=" + id);
        Assert.Contains("数码频道", page);
        Assert.Contains("设置成功", site.Post("add.aspx?action=Channel&yx_id=" + id, Form("ChannelName", "2", "Button3", "保存"), page));
        Assert.Equal("2", site.Sql("select yx_Channel from YX_ProductClass where YX_ID=" + id));
    }

    [Fact]
    public void EditStoresNameKeywordsAndDescription()
    {
        int id = site.AddCategory("C8旧名");
        string url = "YX_EditClass.aspx?YX_MID=" + id;
        Assert.Contains("C8旧名", site.Get(url, "add.aspx"));
        Assert.Contains("C8旧名", site.Get(url));
        site.Post(url, Form("ClassName", "C8新名", "Keys_Words", "关键字", "content1", "说明文字", "Button1", "修改"), site.Get(url, "add.aspx"), "add.aspx");
        Assert.Contains("C8新名", site.Tree());
        Assert.Equal("关键字|说明文字", site.Sql("select YX_KeysWord, YX_ClassTxt from YX_ProductClass where YX_ID=" + id));
        Assert.Contains("参数错误", site.Get("YX_EditClass.aspx?YX_MID=abc", "add.aspx"));
    }
}

[CollectionDefinition("tree")]
public class TreeCollection : ICollectionFixture<Site> { }

// On a fresh database of its own, so that the ids are known: 1 is a prefix of 10 to 14.
[Collection("tree")]
public class CategoryTreeTests
{
    readonly Site site;
    public CategoryTreeTests(Site site) { this.site = site; }

    string Row(int id)
    {
        return site.Sql("select YX_ParentPath, YX_DePath from YX_ProductClass where YX_ID=" + id);
    }

    [Fact]
    public void MovesAndReordersKeepPathsAndOrderWithIdsPastTen()
    {
        int phone = site.AddCategory("手机"), smart = site.AddCategory("智能手机", phone), android = site.AddCategory("安卓", smart);
        int old = site.AddCategory("老人机", phone);
        site.AddCategory("老人机A", old);
        site.AddCategory("老人机B", old);
        int parts = site.AddCategory("配件", phone);
        site.AddCategory("充电器", parts);
        site.AddCategory("数据线", parts);
        int digital = site.AddCategory("数码"), camera = site.AddCategory("相机", digital), slr = site.AddCategory("单反", camera);
        int home = site.AddCategory("家电");
        site.AddCategory("冰箱", home);
        Assert.Equal(13, home);
        string[] phones = { "手机", "老人机", "老人机A", "老人机B", "智能手机", "安卓", "配件", "充电器", "数据线" };
        string[] digitals = { "数码", "相机", "单反" }, homes = { "家电", "冰箱" };

        Assert.Contains("修改成功", site.Get("add.aspx?action=uporder&yx_id=" + old));
        Assert.Equal(phones.Concat(digitals).Concat(homes), site.Tree());
        Assert.Equal("0", site.Sql("select count(*) from YX_ProductClass a, YX_ProductClass b where a.YX_ID<b.YX_ID and a.YX_RootID=b.YX_RootID and a.YX_OrderID=b.YX_OrderID"));
        Assert.Contains("修改成功", site.Get("add.aspx?action=uporder&yx_id=" + digital));
        Assert.Equal(digitals.Concat(phones).Concat(homes), site.Tree());

        Assert.Contains("操作成功", site.Get("YX_UDClass.aspx?Dic=Down&YX_MID=" + digital, "add.aspx"));
        Assert.Contains("操作成功", site.Get("YX_UDClass.aspx?Dic=Up&YX_MID=" + home, "add.aspx"));
        Assert.Equal(phones.Concat(homes).Concat(digitals), site.Tree());
        Assert.Equal("0", site.Sql("select YX_OrderID from YX_ProductClass where YX_ID=" + home));
        Assert.Contains("修改成功", site.Get("add.aspx?action=uporder&yx_id=" + digital));
        Assert.Equal(phones.Concat(digitals).Concat(homes), site.Tree());

        string move = "add.aspx?action=move&yx_id=";
        Assert.Contains("移动成功", site.Post(move + smart, Form("classroot2", "0", "Button1", "移动")));
        Assert.Equal("0," + smart + "|1", Row(android));
        Assert.Contains("移动成功", site.Post(move + digital, Form("classroot2", home.ToString(), "Button1", "移动")));
        Assert.Equal("0," + home + "," + digital + "," + camera + "|3", Row(slr));
        Assert.Contains("下属栏目作为所属栏目", site.Post(move + camera, Form("classroot2", slr.ToString(), "Button1", "移动")));
        Assert.Equal(phones.Except(new[] { "智能手机", "安卓" }).Concat(homes).Concat(digitals).Concat(new[] { "智能手机", "安卓" }), site.Tree());
    }
}
