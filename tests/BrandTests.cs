using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Site;

[Collection("site")]
public class BrandTests
{
    readonly Site site;
    public BrandTests(Site site) { this.site = site; }

    public static readonly byte[] Jpeg = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 4 };

    string AddBrand(string name, int category, string file = "logo.jpg")
    {
        return site.Post("AdminPPai.aspx?YX_FS=Add", Form("YX_pp", name, "classroot", category.ToString(), "tj", "RadioButton1", "TextBox2", "介绍", "Button1", "添加"), null, null, ("photo", file, Jpeg));
    }

    string Logo(string name)
    {
        return site.Sql("select YX_pinpaipic from YX_PinPai where YX_PinPaiName='" + name + "'");
    }

    [Fact]
    public void AddShowsTheBrandWithItsCategoryAndLogoAndRefusesNoCategory()
    {
        int category = site.AddCategory("B2手机");
        Assert.Contains("操作成功", AddBrand("B2华为", category));
        string logo = Logo("B2华为");
        Assert.StartsWith("YX_UpFile/Small/", logo);
        Assert.True(File.Exists(Path.Combine(Root, "src", logo)));
        Assert.Matches("B2华为</td><td>B2手机</td><td><img src=\"../../" + logo, site.Get("AdminPPai.aspx"));
        Assert.Contains("请选择分类", AddBrand("B2无分类", 0));
        Assert.Equal("", site.Sql("select YX_ID from YX_PinPai where YX_PinPaiName='B2无分类'"));
    }

    [Fact]
    public void ListPagesByLinksAndByThePageList()
    {
        for (int i = 0; i < 21; i++)
            site.Sql("insert into YX_PinPai (YX_PinPaiName, YX_ClassID) values ('B1品牌" + i + "', 0)");
        string first = site.Get("AdminPPai.aspx");
        Assert.Contains("AdminPPai.aspx?ipage=2", first);
        string second = site.Get("AdminPPai.aspx?ipage=2");
        Assert.Contains("当前页：第2/", second);
        string chosen = site.Post("AdminPPai.aspx", Form("__EVENTTARGET", "iPage", "iPage", "2"), first);
        Assert.Contains("当前页：第2/", chosen);
        var names = Regex.Matches(second, "<td>(B1品牌\\d+)</td>").Select(m => m.Groups[1].Value).ToList();
        Assert.NotEmpty(names);
        Assert.Equal(names, Regex.Matches(chosen, "<td>(B1品牌\\d+)</td>").Select(m => m.Groups[1].Value));
        Assert.DoesNotContain(names[0] + "</td>", first);
    }

    [Fact]
    public void DeleteRemovesTheBrand()
    {
        AddBrand("B3删除", site.AddCategory("B3分类"));
        string id = site.Sql("select YX_ID from YX_PinPai where YX_PinPaiName='B3删除'");
        site.Get("AdminPPai.aspx?YX_FS=Del&YX_MID=" + id);
        Assert.DoesNotContain("B3删除", site.Get("AdminPPai.aspx"));
        site.Sql("insert into YX_PinPai (YX_ID, YX_PinPaiName, YX_ClassID) values (40000, 'B3大号', 0)");
        Assert.Contains("操作成功", site.Get("AdminPPai.aspx?YX_FS=Del&YX_MID=40000"));
        Assert.DoesNotContain("B3大号", site.Get("AdminPPai.aspx"));
    }

    [Fact]
    public void EditStoresNameCategoryAndNewLogoAndRemovesTheOldOne()
    {
        int phone = site.AddCategory("B4手机");
        int computer = site.AddCategory("B4电脑");
        AddBrand("B4联想", phone);
        string id = site.Sql("select YX_ID from YX_PinPai where YX_PinPaiName='B4联想'");
        string old = Logo("B4联想");
        string page = site.Get("YX_EditPinPai.aspx?YX_MID=" + id);
        Assert.Contains("value=\"B4联想\"", page);
        Assert.Contains("<option value=" + phone + " selected>", page);
        site.Post("YX_EditPinPai.aspx?YX_MID=" + id, Form("TextBox1", "B4联想新", "classroot", computer.ToString(), "tj", "RadioButton2", "Button3", "修改"), page, null, ("photo", "new.jpg", Jpeg));
        string logo = Logo("B4联想新");
        Assert.NotEqual(old, logo);
        Assert.False(File.Exists(Path.Combine(Root, "src", old)));
        Assert.True(File.Exists(Path.Combine(Root, "src", logo)));
        Assert.Contains("B4联想新</td><td>B4电脑</td>", site.Get("AdminPPai.aspx"));
    }

    [Fact]
    public void RetPinpaiAnswersACategorysBrandsAsXml()
    {
        int phone = site.AddCategory("B5手机");
        int empty = site.AddCategory("B5空");
        AddBrand("B5华为", phone);
        AddBrand("B5其他", site.AddCategory("B5电脑"));
        string xml = site.Get("RetPinpai.aspx?state=" + phone);
        Assert.Contains("<PinPai>", xml);
        Assert.Contains("<YX_PinPaiName>B5华为</YX_PinPaiName>", xml);
        Assert.DoesNotContain("B5其他", xml);
        Assert.Contains("<PinPai />", site.Get("RetPinpai.aspx?state=" + empty));
    }
}
