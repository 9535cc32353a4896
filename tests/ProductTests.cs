using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static Site;

[Collection("site")]
public class ProductTests
{
    readonly Site site;
    public ProductTests(Site site) { this.site = site; }

    string Upload(string page, string file)
    {
        return site.Post(page, Form("Button1", "上传"), null, null, ("FileUpload1", file, BrandTests.Jpeg));
    }

    string Picture()
    {
        return Regex.Match(Upload("YX_Upfile.aspx", "p.jpg"), "imgUrl.value='([^']+)'").Groups[1].Value;
    }

    Dictionary<string, string> Product(string name, int category, string brand = "0", string picture = "", string vip = "95")
    {
        return Form("CH1", "NO1", "CH2", name, "CH3", "关键字", "classroot", category.ToString(), "DropDownList2", brand, "imgUrl", picture, "imgUrl2", "",
            "CH6", "介绍", "CH8", "1", "CH9", "台", "YnDs", "Tr", "zdvalue1", "6.7寸", "zdvalue2", "5000mAh", "CH10", "0", "CH11", "5", "CH12", "10", "CH13", "4999",
            "JF", "30", "zdname3", "颜色", "CH_X_1", "100", "CH_X_2", vip, "Button1", "添加");
    }

    string AddProduct(string name, int category, string brand = "0", string picture = "", string vip = "95")
    {
        return site.Post("AddProduct.aspx", Product(name, category, brand, picture, vip));
    }

    string Id(string name)
    {
        return site.Sql("select YX_ID from YX_Product where YX_ProductName='" + name + "'");
    }

    string Search(int category, string brand = "0", string keyword = "", string type = "1")
    {
        return site.Post("AddProduct.aspx?YX_FS=Admin&YX_fla=0&classroot=" + category + "&pinpai=" + brand, Form("keyword", keyword, "searchtype", type), site.Get("AddProduct.aspx?YX_FS=Admin"));
    }

    [Fact]
    public void AddSavesAProductAndRefusesNoCategoryAParentAndABadDiscount()
    {
        int parent = site.AddCategory("P1手机");
        int leaf = site.AddCategory("P1智能机", parent);
        site.Post("AdminPPai.aspx?YX_FS=Add", Form("YX_pp", "P1华为", "classroot", leaf.ToString(), "tj", "RadioButton2", "TextBox2", "", "Button1", "添加"));
        string brand = site.Sql("select YX_ID from YX_PinPai where YX_PinPaiName='P1华为'");
        Assert.Matches("<option (selected=\"selected\" )?value=\"" + brand + "\">P1华为</option>", site.Get("AddProduct.aspx?YX_ID=" + leaf));
        string picture = Picture();
        Assert.Contains("添加商品成功", AddProduct("P1华为P60", leaf, brand, picture));
        Assert.Contains("<td>P1华为P60</td><td>P1智能机</td><td>P1华为</td><td>" + picture + "</td>", site.Get("AddProduct.aspx?YX_FS=Admin&classroot=" + leaf));
        Assert.Equal("100,95|屏幕尺寸|6.7寸|电池容量|5000mAh|颜色|30|台", site.Sql("select YX_ProDZ, zdname1, zdvalue1, zdname2, zdvalue2, zdname3, YX_JF, YX_ProDw from YX_Product where YX_ID=" + Id("P1华为P60")));
        Assert.Contains("请重新选择分类", AddProduct("P1无分类", 0));
        Assert.Contains("它不是最底层的分类", AddProduct("P1父分类", parent));
        Assert.Contains("不是数字", AddProduct("P1坏折扣", leaf, vip: "abc"));
        Assert.Equal("", site.Sql("select YX_ID from YX_Product where YX_ProductName in ('P1无分类','P1父分类','P1坏折扣')"));
    }

    [Fact]
    public void ListFiltersByCategoryWithDescendantsBrandAndKeyword()
    {
        int parent = site.AddCategory("P2家电");
        int tv = site.AddCategory("P2电视", parent);
        int fridge = site.AddCategory("P2冰箱", parent);
        site.Post("AdminPPai.aspx?YX_FS=Add", Form("YX_pp", "P2海尔", "classroot", fridge.ToString(), "tj", "RadioButton2", "TextBox2", "", "Button1", "添加"));
        string brand = site.Sql("select YX_ID from YX_PinPai where YX_PinPaiName='P2海尔'");
        AddProduct("P2液晶电视", tv);
        AddProduct("P2双门冰箱", fridge, brand);
        site.AddCategory("P2其他");
        string all = Search(parent);
        Assert.Contains("P2液晶电视", all);
        Assert.Contains("P2双门冰箱", all);
        string byBrand = Search(parent, brand);
        Assert.DoesNotContain("P2液晶电视", byBrand);
        Assert.Contains("P2双门冰箱", byBrand);
        string byName = Search(parent, "0", "液晶", "3");
        Assert.Contains("P2液晶电视", byName);
        Assert.DoesNotContain("P2双门冰箱", byName);
        Assert.DoesNotContain("P2液晶电视", Search(site.CategoryId("P2其他")));
    }

    [Fact]
    public void ListPagesByLinksAndByThePageList()
    {
        for (int i = 0; i < 21; i++)
            site.Sql("insert into YX_Product (YX_ProductName, YX_Class, yx_addtime) values ('P2分页" + i + "', 0, '2000-01-01')");
        string first = site.Get("AddProduct.aspx?YX_FS=Admin&YX_fla=0");
        Assert.Contains("ipage=2&amp;YX_FS=Admin", first);
        string second = site.Get("AddProduct.aspx?YX_FS=Admin&YX_fla=0&ipage=2");
        Assert.Contains("当前页：第2/", second);
        string chosen = site.Post("AddProduct.aspx?YX_FS=Admin&YX_fla=0", Form("__EVENTTARGET", "iPage", "iPage", "2"), first);
        Assert.Contains("当前页：第2/", chosen);
        string tick = Regex.Match(second, "name=\"YX_CH\" value=\"\\d+\"").Value;
        Assert.NotEqual("", tick);
        Assert.Contains(tick, chosen);
        Assert.DoesNotContain(tick, first);
        string found = site.Post("AddProduct.aspx?YX_FS=Admin&YX_fla=0&classroot=&pinpai=", Form("keyword", "P2分页", "searchtype", "3"), first);
        Assert.Contains("共有21条记录", found);
        string next = WebUtility.HtmlDecode(Regex.Match(found, "id=\"next\" href=\"[^\"?]*\\?([^\"]+)\"").Groups[1].Value);
        Assert.Contains("共有21条记录", site.Get("AddProduct.aspx?" + next));
        string box = Regex.Match(found, "name=\"keyword\" value=\"([^\"]*)\"").Groups[1].Value;
        string select = Regex.Match(found, "<select name=\"searchtype\">.*?</select>", RegexOptions.Singleline).Value;
        Match type = Regex.Match(select, "value=\"(\\d+)\" selected");
        string paged = site.Post("AddProduct.aspx?YX_FS=Admin&YX_fla=0&classroot=&pinpai=", Form("__EVENTTARGET", "iPage", "iPage", "2", "keyword", box,
            "searchtype", type.Success ? type.Groups[1].Value : Regex.Match(select, "value=\"(\\d+)\"").Groups[1].Value), found);
        Assert.Contains("当前页：第2/2页", paged);
        Assert.Contains("<td>P2分页", paged);
        string all = site.Post("AddProduct.aspx?YX_FS=Admin&YX_fla=0&classroot=&pinpai=", Form("keyword", "P2分页", "searchtype", "1"), first);
        string count = Regex.Match(all, "共有\\d+条记录").Value;
        Assert.NotEqual("", count);
        Assert.Contains(count, site.Post("AddProduct.aspx?YX_FS=Admin&YX_fla=0&classroot=&pinpai=", Form("__EVENTTARGET", "iPage", "iPage", "2", "keyword", "P2分页", "searchtype", "1"), all));
    }

    [Fact]
    public void BatchAuditTheAuditLinkAndBatchDelete()
    {
        int leaf = site.AddCategory("P3分类");
        AddProduct("P3甲", leaf, picture: Picture());
        AddProduct("P3乙", leaf);
        string a = Id("P3甲"), b = Id("P3乙");
        string picture = site.Sql("select YX_Spic from YX_Product where YX_ID=" + a);
        string list = site.Get("AddProduct.aspx?YX_FS=Admin");
        site.Post("AddProduct.aspx?YX_FS=Admin", Form("YX_CH", a + "," + b, "DropDownList1", "0", "Button2", "执行"), list);
        Assert.Equal("1|1", site.Sql("select group_concat(YX_Veri, '|') from YX_Product where YX_ID in (" + a + "," + b + ")"));
        Assert.Contains("P3甲", site.Get("AddProduct.aspx?YX_FS=Admin&YX_fla=1&classroot=" + leaf));
        site.Get("AddProduct.aspx?fsh=" + a + "&fver=1");
        Assert.Contains("P3甲", site.Get("AddProduct.aspx?YX_FS=Admin&YX_fla=2&classroot=" + leaf));
        Assert.DoesNotContain("P3乙", site.Get("AddProduct.aspx?YX_FS=Admin&YX_fla=2&classroot=" + leaf));
        site.Post("AddProduct.aspx?YX_FS=Admin", Form("YX_CH", a + "," + b, "DropDownList1", "1", "Button2", "执行"), site.Get("AddProduct.aspx?YX_FS=Admin"));
        Assert.DoesNotContain("P3甲", site.Get("AddProduct.aspx?YX_FS=Admin"));
        Assert.Equal("", site.Sql("select YX_ID from YX_Product where YX_ID in (" + a + "," + b + ")"));
        Assert.False(File.Exists(Path.Combine(Root, "src", picture)));
    }

    [Fact]
    public void BuyRequestsAreListedAuditedAndDeleted()
    {
        site.Sql("insert into YX_UserInfo (yx_user) values ('P4会员'); insert into yx_buyproduct (YX_ProductName, YX_Class, yx_userid, YX_Spic) values ('P4求购甲', 0, (select max(yx_userid) from YX_UserInfo), ''), ('P4求购乙', 0, 0, ''), ('P4求购丙', 0, 0, '')");
        string a = site.Sql("select YX_ID from yx_buyproduct where YX_ProductName='P4求购甲'");
        string b = site.Sql("select YX_ID from yx_buyproduct where YX_ProductName='P4求购乙'");
        string c = site.Sql("select YX_ID from yx_buyproduct where YX_ProductName='P4求购丙'");
        string all = site.Get("AddProduct.aspx?YX_FS=Admin&YX_fla=3");
        Assert.Contains("<td>P4求购甲</td><td></td><td>P4会员</td>", all);
        site.Get("AddProduct.aspx?bsh=" + a + "&bver=0");
        Assert.Contains("P4求购甲", site.Get("AddProduct.aspx?YX_FS=Admin&YX_fla=5"));
        Assert.DoesNotContain("P4求购甲", site.Get("AddProduct.aspx?YX_FS=Admin&YX_fla=4"));
        site.Post("AddProduct.aspx?YX_FS=Admin&YX_fla=3", Form("YX_CH", b + "," + c, "DropDownList4", "0", "Button3", "执行"), all);
        Assert.Contains("P4求购乙", site.Get("AddProduct.aspx?YX_FS=Admin&YX_fla=5"));
        site.Post("AddProduct.aspx?YX_FS=Admin&YX_fla=3", Form("YX_CH", a + "," + b, "DropDownList4", "2", "Button3", "执行"), all);
        site.Get("Edit_Num.aspx?YX_FS=Del1&YX_MID=" + c, "AddProduct.aspx?YX_FS=Admin&YX_fla=3");
        Assert.DoesNotContain("P4求购", site.Get("AddProduct.aspx?YX_FS=Admin&YX_fla=3"));
        site.Sql("insert into yx_buyproduct (YX_ProductName, YX_Class, yx_userid, YX_Spic) values ('P4求购丁', 0, 0, '')");
        string list = site.Get("Edit_Num.aspx?YX_FS=Del1&YX_MID=" + site.Sql("select YX_ID from yx_buyproduct where YX_ProductName='P4求购丁'"));
        Assert.Contains("当前页：第", list);
        Assert.DoesNotContain("P4求购", list);
        Assert.Contains("当前页：第", site.Get("Edit_Num.aspx?YX_FS=Del&YX_MID=" + c));
    }

    [Fact]
    public void BuyRequestsPageByLinksAndByThePageList()
    {
        for (int i = 0; i < 21; i++)
            site.Sql("insert into yx_buyproduct (YX_ProductName, yx_addtime) values ('P4分页" + i + "', '2000-01-01')");
        string first = site.Get("AddProduct.aspx?YX_FS=Admin&YX_fla=3");
        Assert.Contains("ipage=2&amp;YX_FS=Admin", first);
        string second = site.Get("AddProduct.aspx?YX_FS=Admin&YX_fla=3&ipage=2");
        Assert.Contains("当前页：第2/", second);
        Assert.Contains("当前页：第2/", site.Post("AddProduct.aspx?YX_FS=Admin&YX_fla=3", Form("__EVENTTARGET", "iPage1", "iPage1", "2"), first));
        string tick = Regex.Match(second, "name=\"YX_CH\" value=\"\\d+\"").Value;
        Assert.NotEqual("", tick);
        Assert.DoesNotContain(tick, first);
    }

    [Fact]
    public void StockIsEditedAndABadIdRefused()
    {
        AddProduct("P5库存", site.AddCategory("P5分类"));
        string url = "Edit_Num.aspx?YX_FS=Admin_KC&YX_MID=" + Id("P5库存");
        string page = site.Get(url);
        Assert.Contains("value=\"10\"", page);
        site.Post(url, Form("Edit_Num", "77", "Button3", "修改"), page);
        Assert.Contains("value=\"77\"", site.Get(url));
        Assert.Contains("非法参数", site.Get("Edit_Num.aspx?YX_FS=Admin_KC&YX_MID=abc"));
    }

    [Fact]
    public void DeleteRemovesTheProductAndItsPicture()
    {
        AddProduct("P6删除", site.AddCategory("P6分类"), picture: Picture());
        string id = Id("P6删除");
        string picture = site.Sql("select YX_Spic from YX_Product where YX_ID=" + id);
        Assert.True(File.Exists(Path.Combine(Root, "src", picture)));
        site.Get("Edit_Num.aspx?YX_FS=Del&YX_MID=" + id);
        Assert.DoesNotContain("P6删除", site.Get("AddProduct.aspx?YX_FS=Admin"));
        Assert.False(File.Exists(Path.Combine(Root, "src", picture)));
    }

    [Fact]
    public void FlagsAreEditedAndShown()
    {
        int leaf = site.AddCategory("P7分类");
        AddProduct("P7属性", leaf);
        string url = "YX_Edit_Pro.aspx?YX_MID=" + Id("P7属性");
        string page = site.Get(url);
        string recommend = Regex.Match(page, "name=\"(CH\\d+)\" /><label for=\"CH\\d+\">推荐</label>").Groups[1].Value;
        site.Post(url, Form(recommend, "on", "CH17", "on", "Button1", "修改"), page);
        page = site.Get(url);
        Assert.Contains("name=\"" + recommend + "\" checked", page);
        Assert.Contains("name=\"CH17\" checked", page);
        Assert.DoesNotContain("name=\"CH14\" checked", page);
        Assert.Contains("<span style='color:red'>推荐</span> <span style='color:#cccccc'>特价</span> <span style='color:red'>新品</span>", site.Get("AddProduct.aspx?YX_FS=Admin&classroot=" + leaf));
    }

    [Fact]
    public void UploadsSaveJpegsUnderNewNamesAndRefuseOtherFiles()
    {
        foreach (var (page, field, folder) in new[] { ("YX_Upfile.aspx", "imgUrl", "Small"), ("YX_Upfile2.aspx", "imgUrl2", "Big"), ("YX_Upfile3.aspx", "imgUrl2", "Small") })
        {
            var m = Regex.Match(Upload(page, "photo.jpg"), "parent.document.form1." + field + ".value='(YX_UpFile/" + folder + "/\\d+\\.jpg)'");
            Assert.True(m.Success, page);
            Assert.True(File.Exists(Path.Combine(Root, "src", m.Groups[1].Value)));
            Assert.Contains("图片只支持－－－gif|jpg|jpeg|bmp", Upload(page, "notes.txt"));
        }
    }
}
