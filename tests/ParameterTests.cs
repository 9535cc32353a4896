using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Site;

[Collection("site")]
public class ParameterTests
{
    readonly Site site;
    public ParameterTests(Site site) { this.site = site; }

    string AddParameter(int category, string name, string parent = "0")
    {
        return site.Post("YX_prosx.aspx?YX_FS=Add&yx_mid=" + category, Form("YX_pp", name, "classroot", parent, "Button1", "添加"));
    }

    string Id(string name)
    {
        return site.Sql("select YX_ID from YX_prosx where YX_name='" + name + "'");
    }

    (int category, string color) Colors(string prefix)
    {
        int category = site.AddCategory(prefix + "手机");
        Assert.Contains("操作成功", AddParameter(category, prefix + "颜色"));
        string color = Id(prefix + "颜色");
        Assert.Contains("├" + prefix + "颜色", site.Get("YX_prosx.aspx?YX_FS=Add&yx_mid=" + category));
        AddParameter(category, prefix + "红色", color);
        AddParameter(category, prefix + "蓝色", color);
        return (category, color);
    }

    [Fact]
    public void ParametersAndTheirValuesAreAddedAndListed()
    {
        var (category, color) = Colors("R1");
        string list = site.Get("YX_prosx.aspx?YX_MID=" + category);
        Assert.Contains("参数名称", list);
        Assert.Contains(">R1颜色</a>", list);
        Assert.DoesNotContain("R1红色", list);
        string values = site.Get("YX_prosx.aspx?YX_FS=s_area&yx_parentid=" + color + "&YX_MID=" + category);
        Assert.Contains("参数值", values);
        Assert.Contains("R1红色", values);
        Assert.Contains("R1蓝色", values);
        Assert.DoesNotContain("R1颜色", values);
    }

    [Fact]
    public void MultipleChoiceIsAllowedAndForbidden()
    {
        var (category, color) = Colors("R3");
        string list = "YX_prosx.aspx?YX_MID=" + category;
        Assert.Contains("check=1>不可以多选", site.Get(list));
        site.Get("YX_prosx.aspx?YX_FS=sz&yx_parentid=" + color + "&YX_MID=" + category + "&check=1");
        Assert.Contains("check=0>可以多选", site.Get(list));
        site.Get("YX_prosx.aspx?YX_FS=sz&yx_parentid=" + color + "&YX_MID=" + category + "&check=0");
        Assert.Contains("check=1>不可以多选", site.Get(list));
    }

    [Fact]
    public void DeletingAParameterRemovesItsValues()
    {
        var (category, color) = Colors("R4");
        site.Get("YX_prosx.aspx?YX_FS=Del&yx_id=" + color + "&YX_MID=" + category);
        Assert.DoesNotContain("R4颜色", site.Get("YX_prosx.aspx?YX_MID=" + category));
        Assert.Equal("0", site.Sql("select count(*) from YX_prosx where YX_name like 'R4%'"));
    }

    [Fact]
    public void AChildCategoryTakesItsAncestorsParameters()
    {
        var (category, color) = Colors("R5");
        int child = site.AddCategory("R5智能机", category);
        string page = site.Get("YX_prosx.aspx?YX_FS=JXAdd&yx_mid=" + child);
        Assert.Contains("<option value=\"" + category + "\">R5手机</option>", page);
        site.Post("YX_prosx.aspx?YX_FS=JXAdd&yx_mid=" + child, Form("DropDownList1", category.ToString(), "Button2", "继承"), page);
        Assert.Contains("R5颜色", site.Get("YX_prosx.aspx?YX_MID=" + child));
        for (int i = 0; i < 20; i++)
            site.Sql("insert into YX_prosx (YX_name, YX_parentid, YX_classid) values ('R5参数" + i + "', 0, " + category + ")");
        string list = site.Get("YX_prosx.aspx?YX_MID=" + child);
        Assert.Contains("共有21条记录", site.Post("YX_prosx.aspx?YX_MID=" + child, Form("__EVENTTARGET", "iPage", "iPage", "2"), list));
        string top = site.Get("YX_prosx.aspx?YX_FS=JXAdd&yx_mid=" + category);
        string answer = site.Post("YX_prosx.aspx?YX_FS=JXAdd&yx_mid=" + category, Form("Button2", "继承"), top);
        Assert.Contains("操作失败", answer);
        Assert.DoesNotContain("操作成功", answer);
    }

    [Fact]
    public void EditStoresANewNameAndParent()
    {
        var (category, color) = Colors("R6");
        AddParameter(category, "R6尺寸");
        string url = "YX_editprosx.aspx?YX_id=" + Id("R6红色") + "&YX_Mid=" + category;
        string page = site.Get(url);
        Assert.Contains("<option value=" + color + " selected>", page);
        site.Post(url, Form("TextBox1", "R6大号", "classroot", Id("R6尺寸"), "Button3", "修改"), page);
        Assert.Contains("R6大号", site.Get("YX_prosx.aspx?YX_FS=s_area&yx_parentid=" + Id("R6尺寸") + "&YX_MID=" + category));
        Assert.DoesNotContain("R6红色", site.Get("YX_prosx.aspx?YX_FS=s_area&yx_parentid=" + color + "&YX_MID=" + category));
    }

    [Fact]
    public void TemplatesAreAddedEditedMadeDefaultAndDeleted()
    {
        site.Post("YX_AdminTemp.aspx?YX_FS=Add", Form("TextBox1", "T1蓝色", "TextBox2", "<div>蓝</div>", "Button1", "保存"));
        site.Post("YX_AdminTemp.aspx?YX_FS=Add", Form("TextBox1", "T1红色", "TextBox2", "<div>红</div>", "Button1", "保存"));
        Assert.Contains("T1红色", site.Get("YX_AdminTemp.aspx"));
        string blue = site.Sql("select YX_id from yx_proskin where yx_skinname='T1蓝色'");
        string red = site.Sql("select YX_id from yx_proskin where yx_skinname='T1红色'");
        string edit = site.Get("YX_AdminTemp.aspx?YX_FS=Edit&YX_MID=" + blue);
        Assert.Contains("&lt;div&gt;蓝&lt;/div&gt;", edit);
        site.Post("YX_AdminTemp.aspx?YX_FS=Edit&YX_MID=" + blue, Form("TextBox1", "T1深蓝", "TextBox2", "<p>深蓝</p>", "Button1", "保存"), edit);
        Assert.Contains("T1深蓝", site.Get("YX_AdminTemp.aspx"));
        site.Get("YX_AdminTemp.aspx?YX_FS=SZ&YX_MID=" + red);
        site.Get("YX_AdminTemp.aspx?YX_FS=SZ&YX_MID=" + blue);
        string list = site.Get("YX_AdminTemp.aspx");
        Assert.Single(Regex.Matches(list, "<td>默认</td>"));
        Assert.Contains("T1深蓝</td><td>默认</td>", list);
        site.Get("YX_AdminTemp.aspx?YX_FS=Del&YX_MID=" + red);
        Assert.DoesNotContain("T1红色", site.Get("YX_AdminTemp.aspx"));
    }
}
