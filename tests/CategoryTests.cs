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
        var found = site.Get("add.aspx?keyword=1&searchtype=1&yx_id=" + phone);
        Assert.Contains("C1手机(1)", found);
        Assert.DoesNotContain("C1家电", found);
    }

    [Fact]
    public void AddRefusesAnEmptyNameAndASiblingsName()
    {
        int parent = site.AddCategory("C2数码");
        site.AddCategory("C2相机", parent);
        Assert.Contains("名称不能为空", site.Post("add.aspx?action=add", Form("ClassName", "", "classroot", "0", "Button2", "添加")));
        Assert.Contains("已经存在一级栏目", site.Post("add.aspx?action=add", Form("ClassName", "C2数码", "classroot", "0", "Button2", "添加")));
        Assert.Contains("中已经存在子栏目", site.Post("add.aspx?action=add", Form("ClassName", "C2相机", "classroot", parent.ToString(), "Button2", "添加")));
        var tree = site.Tree();
        Assert.Single(tree, "C2数码");
        Assert.Single(tree, "C2相机");
        Assert.DoesNotContain("", tree);
        Assert.Contains("C2数码(1)", site.Get("add.aspx"));
    }
}
