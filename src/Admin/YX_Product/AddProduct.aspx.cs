/*
 * Runs a single admin page in two modes, chosen by the YX_FS query value. When it is "Admin", the
 * page lists rows from YX_Product or yx_buyproduct in paged DataGrids. Which table is shown and
 * how it is filtered depend on YX_fla, classroot, pinpai, searchkey and searchtype. In the other
 * mode it shows an entry form that saves a new product through SolsaLio_Product, with one discount
 * textbox per user rank. Page_Load always runs the single-row verification toggles first, then
 * rebuilds the rank textboxes, then binds either the list or the form. The button handlers apply
 * batch updates or deletes to the posted checkbox IDs and redirect back to the list. Several
 * methods share the Exc_sql connection, and each one opens and closes it around its own work.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
using System.IO;
public partial class Admin_YX_Product_AddProduct : System.Web.UI.Page
{
    /// <summary>
    /// Shared by Page_Load, bind, the Ret_ helpers, binPinPai, the ss methods and RetSH; none of
    /// them leaves it open for another to use.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
    public int num;
    /// <summary>
    /// Read once when the page object is built, so it holds this request's YX_fla query value, or
    /// null when that value is absent. Page_Load and sic both turn it into fla.
    /// </summary>
    private string YX_flag = System.Web.HttpContext.Current.Request.QueryString["YX_fla"];
    private int classid;
    private int TypeId;
    private int PinPai;
    /// <summary>
    /// List mode 0–5. Modes 0–2 query YX_Product (all, verified, unverified). Modes 3–5 query
    /// yx_buyproduct (all, unverified, verified). datalistbind reads this field to pick which set
    /// of paging controls to fill.
    /// </summary>
    private int fla;
    /// <summary>
    /// The order matters: dgsh and bgsh redirect when their parameters are present, and
    /// Response.Redirect ends the request, so nothing below them runs in that case.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        #region 执行审核
        dgsh();
        bgsh();
        #endregion
        Exc_sql.Open();
        // TypeId picks the YX_Product_ziduan row whose ten custom field names fill the form. It
        // falls back to 1, and a non-numeric value makes Convert.ToInt32 throw.
        if (Request["TypeId"] == null)
        {
            TypeId = 1;
        }
        else
        {
            TypeId = Convert.ToInt32(Request["TypeId"]);
        }
        #region 动态用户级别

        // The rank textboxes are rebuilt on every request, postbacks included. Button1_Click can
        // only find them by ID if they exist again, and ASP.NET applies posted values to controls
        // added during Load before click handlers run.
        SqlDataReader dr = Exc_sql.Re_dr("select distinct * from YX_UserRank order by YX_ID Asc");
        int j = 1;
        while (dr.Read())
        {
            TextBox CH_X_name_one = new TextBox();
            Label lab_X_one = new Label();
            Label lab_X_two = new Label();
            Label lab_X_three = new Label();
            lab_X_three.Text = "<br>";

            lab_X_one.Text = dr["YX_Rankname"].ToString() + "：";
            lab_X_two.Text = " ";

            // IDs come from the rank key; for example, rank YX_ID 3 yields textbox CH_X_3 and
            // label lab_3. Button1_Click rebuilds the same "CH_X_" + YX_ID name to read it back.
            CH_X_name_one.ID = "CH_X_" + dr["YX_ID"].ToString();
            CH_X_name_one.Width = System.Web.UI.WebControls.Unit.Pixel(50);
            // Pre-filled with the rank's stored YX_Zk value; a posted value replaces it on
            // postback.
            CH_X_name_one.Text = dr["YX_Zk"].ToString();
            lab_X_one.ID = "lab_" + dr["YX_ID"].ToString();
            // j counts ranks from 1. Ranks 1–5 sit side by side; from the sixth rank on (j = 6, 7,
            // …) a "<br>" label goes before each one, so every later rank starts its own line.
            if (j > 5)
            {
                this.Panel3.Controls.Add(lab_X_three);
            }
            this.Panel3.Controls.Add(lab_X_one);
            this.Panel3.Controls.Add(CH_X_name_one);
            this.Panel3.Controls.Add(lab_X_two);
            j++;
        }
        // The reader is closed before Exc_sql.Close so the connection is not closed under an open
        // reader.
        dr.Close(); dr.Dispose();
        #endregion

        Exc_sql.Close();





        // Admin list mode; the else branch below is the add-product form.
        if (Request.QueryString["YX_FS"] == "Admin")
        {
            if (YX_flag == null)
            {
                fla = 0;
            }
            else
            {
                fla = Convert.ToInt16(YX_flag);
            }
            // Modes 3–5 show Panel4 (the dg2 list); every other mode shows Panel2 (the dg1 list).
            // Panel1, the form, is hidden in both cases.
            if (fla == 3 || fla == 4 || fla == 5)
            {
                this.Panel1.Visible = false;
                this.Panel2.Visible = false;
                this.Panel4.Visible = true;
            }
            else
            {
                this.Panel1.Visible = false;
                this.Panel2.Visible = true;
                this.Panel4.Visible = false;
            }


            // When classroot is absent, classid keeps its default of 0, and an empty value also
            // gives 0. bind treats 0 as "no category filter".
            if (System.Web.HttpContext.Current.Request.QueryString["classroot"] != null)
            {
                if (System.Web.HttpContext.Current.Request.QueryString["classroot"] != "")
                {
                    classid = Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["classroot"]);
                }
                else
                {
                    classid = 0;
                }
            }
            if (System.Web.HttpContext.Current.Request.QueryString["pinpai"] != null)
            {
                if (System.Web.HttpContext.Current.Request.QueryString["pinpai"] != "")
                {
                    PinPai = Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["pinpai"]);
                }
                else
                {
                    PinPai = 0;
                }
            }



            // A posted keyword wins over the searchkey query value and is URL-decoded. The query
            // value comes from the paging links that datalistbind builds.
            if (Request.Form["keyword"] != null)
            {
                searchkey = HttpUtility.UrlDecode(Request.Form["keyword"]);
            }
            else if (Request.QueryString["searchkey"] != null)
            {
                searchkey = Request.QueryString["searchkey"];
            }

            if (Request["searchtype"] != null)
            {
                searchtype = Request["searchtype"];
            }
            // searchkey and searchtype start as "", so bind receives "" when neither the form nor
            // the query string supplies them.
            bind(fla, classid, PinPai, searchkey, searchtype);
            
        }
        else
        {
            // Defaults and custom field names are only loaded on the first request, so a postback
            // keeps what the user typed into JF, CH9 and the zdname boxes.
            if (!IsPostBack)
            {
                JF.Text = "0";
                bindzdname(TypeId);
                CH9.Text = "元";
            }
            this.Panel2.Visible = false;
            this.Panel1.Visible = true;
            this.Panel4.Visible = false;
        }
    }
    /// <summary>
    /// Returns a one-row HTML table with one link per YX_Product_ziduan row, newest YX_ID first.
    /// Each link sets ?TypeId=…, which Page_Load passes to bindzdname to load that row's field
    /// names.
    /// </summary>
    public string Bindzd()
    {
        DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();

        SqlDataReader drclass = Exc_sql.Re_dr("select * from YX_Product_ziduan order by YX_ID desc");
        StringBuilder sb = new StringBuilder();
        string  sb_str_head = "<table><tr>";

        while (drclass.Read())
        {
            // Only the field name is HTML-encoded; the link target is the numeric key.
            sb.Append("<td> <a href=?TypeId=" + drclass["YX_ID"].ToString() + ">" + HttpUtility.HtmlEncode(drclass["zdname"].ToString()) + "</a></td>");
        }
        drclass.Close();
        sb_str_head += sb.ToString();
        sb_str_head = sb_str_head + "</tr></table>";
        return sb_str_head;
    }

    /// <summary>
    /// Copies columns zd1…zd10 of the chosen YX_Product_ziduan row into the textboxes
    /// zdname1…zdname10 in Panel1. If no row matches, nothing changes. Any exception, such as a
    /// missing textbox or column, is swallowed, leaving the boxes filled before it as they are. The
    /// reader is always closed in finally.
    /// </summary>
    private void bindzdname(int id)
    {
        string  bind_user_sql = "select * from YX_Product_ziduan where YX_ID=" + id;
        SqlDataReader dr = Exc_sql.Re_dr(bind_user_sql);
        try
        {
            if (dr.Read())
            {
                string zdname = "";
                // The column and control names are built from the same i, so zd4 goes into
                // zdname4; both sides must have exactly ten entries.
                for (int i = 1; i <= 10; i++)
                {
                    zdname = "zdname" + i.ToString();
                    TextBox txt = (TextBox)Panel1.FindControl(zdname);
                    txt.Text = dr["zd" + i].ToString();

                }
            }

        }
        catch
        {
        }
        finally { dr.Close(); }
    }
    /// <summary>
    /// Saves a new product from the form. It runs on postback after Page_Load has rebuilt the rank
    /// textboxes.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Convert.ToInt16 gives 0 for a missing form value, so "no category chosen" and the 0
        // placeholder option from ss1 both take the alert path.
        Int16 YX_classid = Convert.ToInt16(Request.Form["classroot"]);
        if (YX_classid == 0)
        {
            Response.Write("<script>alert('请重新选择分类！');history.back()</script>");
            Response.End();
        }
        // Check_Class only lets products go into leaf categories; a category with children takes
        // the second alert instead.
        if (Check_Class(YX_classid))
        {
            Exc_sql.Open();
            // Ranks are read in YX_ID ascending order, the same order Page_Load used to build the
            // textboxes, so the joined list matches rank order.
            SqlDataReader drzd = Exc_sql.Re_dr("select * from YX_UserRank order by YX_ID Asc");
            string zkl = "";

            while (drzd.Read())
            {
                string tbxid = "CH_X_" + drzd["YX_ID"].ToString();
                // Form.FindControl reaches the textboxes inside Panel3 by their plain IDs because
                // a Panel does not start a new naming scope.
                TextBox zdl = (TextBox)Form.FindControl(tbxid);

                if (!DrabeTra_fc.RteNum(zdl.Text))
                {
                    DrabeTra_fc.Show_Msg("不是数字，返回请认真填写");
                }
                // Builds a list with a trailing comma. For example, three ranks with 9, 8.5 and 8
                // give "9,8.5,8,", which cutstr trims to "9,8.5,8" before it is stored in YXProDZ.
                zkl = zkl + zdl.Text + ",";
            }
            drzd.Close();

            // The SolsaLio_Product object is opened, filled property by property, saved with
            // Add_Product and then closed; Add_Product must come after all assignments.
            SolsaLio_Product p = new SolsaLio_Product();
            p.Open();
            p.YXProductName = CH2.Text;//名称
            p.YXClass = Convert.ToInt16(Request.Form["classroot"]);//分类
            p.YBMa = CH1.Text;//货号
            p.YXKeysWords = CH3.Text;//关键字
            // Each checkbox becomes a 0/1 flag in the same way: CH16 gives YXTPrice, CH15 YXTj,
            // CH14 YXSm and CH17 YXDisplay.
            if (CH16.Checked)//特价
            {
                p.YXTPrice = 1;
            }
            else
            {
                p.YXTPrice = 0;
            }
            if (CH15.Checked)//推荐
            {
                p.YXTj = 1;
            }
            else
            {
                p.YXTj = 0;
            }
            if (CH14.Checked)//赠送积分
            {
                p.YXSm = 1;
            }
            else
            {
                p.YXSm = 0;
            }
            if (CH17.Checked)//新品商品
            {
                p.YXDisplay = 1;
            }
            else
            {
                p.YXDisplay = 0;

            }
            // Image paths come straight from the posted imgUrl and imgUrl2 fields. Button2_Click
            // later deletes the file named by YXSpic relative to the site root.
            p.YXSpic = Request.Form["imgUrl"];//小图
            p.YXBpic = Request.Form["imgUrl2"];//大图
            p.YXProCon = CH6.Text;
            p.YXProWeight = Convert.ToInt16(CH8.Text);//sl
            p.YXProDw = CH9.Text;//dw
            if (Tr.Checked)
            {
                p.YXYnDs = 1;
            }
            else if (Fr.Checked)
            {
                p.YXYnDs = 0;
            }
            p.zdname1 = zdname1.Text;//自定义
            p.zdname2 = zdname2.Text;
            p.zdname3 = zdname3.Text;
            p.zdname4 = zdname4.Text;
            p.zdname5 = zdname5.Text;
            p.zdname6 = zdname6.Text;
            p.zdname7 = zdname7.Text;
            p.zdname8 = zdname8.Text;
            p.zdname9 = zdname9.Text;
            p.zdname10 = zdname10.Text;
            p.zdvalue1 = zdvalue1.Text;
            p.zdvalue2 = zdvalue2.Text;
            p.zdvalue3 = zdvalue3.Text;
            p.zdvalue4 = zdvalue4.Text;
            p.zdvalue5 = zdvalue5.Text;
            p.zdvalue6 = zdvalue6.Text;
            p.zdvalue7 = zdvalue7.Text;
            p.zdvalue8 = zdvalue8.Text;
            p.zdvalue9 = zdvalue9.Text;
            p.zdvalue10 = zdvalue10.Text;
            p.YXYnNum = Convert.ToInt16(CH10.Text);
            p.YXStarNum = Convert.ToInt16(Request.Form["CH11"]);//星数
            p.YXKcNum = Convert.ToInt16(CH12.Text);//库存限制
            p.YXProPrice = Convert.ToDouble(CH13.Text);//价格
            // The comma-joined rank discounts from the loop above, without the trailing comma.
            p.YXProDZ = cutstr(zkl);
            p.YXJF = Convert.ToInt16(JF.Text);//积分
            // Stored as the raw posted string of DropDownList2, whose items binPinPai fills with
            // brand IDs or "0".
            p.YXPinPai = Request["DropDownList2"];//品牌
            // The new product's verification flag is the site-wide YX_ProSH setting read by RetSH,
            // not a value from the form.
            p.YXVeri = RetSH();
            p.Add_Product();
            p.Close();
            // Shows the success message through DrabeTra_fc.Show_Msg together with
            // AddProduct.aspx, which returns the user to an empty form.
            DrabeTra_fc.Show_Msg("添加商品成功！", "AddProduct.aspx");
        }
        else
        {
            Response.Write("<script>alert('不能在该根分类，它不是最底层的分类！请重新选择！');history.back()</script>");
            Response.End();
        }
    }
    /// <summary>
    /// Drops the last character; "1,2," becomes "1,2". An empty string makes Substring(0, -1)
    /// throw, which happens when there are no rank rows.
    /// </summary>
    public string cutstr(string str)
    {
        int len = str.Length - 1;
        return str.Substring(0, len);

    }
    /// <summary>
    /// True only when the category's YX_Child value is 0, that is, it has no child categories.
    /// Rows[0] throws when no category has that ID.
    /// </summary>
    private bool Check_Class(int YX_ID)
    {
        string strsql = "select * from YX_ProductClass where YX_ID=" + YX_ID;
        SolsaLio_DB class_db = new SolsaLio_DB();
        DataSet dsclass = class_db.Db_ds(strsql, "isdel");
        // The DataSet table is named "isdel" by the Db_ds call above; the two names must match.
        int YX_child = Convert.ToInt16(dsclass.Tables["isdel"].Rows[0]["YX_Child"]);
        if (YX_child != 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    #region 绑定商品
    /// <summary>
    /// Builds the list query from the mode, category, brand and search inputs, then binds it to dg1
    /// or dg2 through datalistbind.
    /// </summary>
    private void bind(int flag, int id, int PinPai, string searchkey, string searchtype)
    {
        try
        {
            string strSql = null;
            Exc_sql.Open();

            // Mode selects the base query. Modes 1 and 2 keep verified and unverified products
            // respectively, while modes 4 and 5 are reversed: 4 is unverified purchases and 5 is
            // verified ones.
            switch (flag)
            {
                case 0:
                    strSql = "select * from YX_Product where 1=1 ";
                    break;
                case 1:
                    strSql = "select * from YX_Product where YX_Veri=1 ";
                    break;
                case 2:
                    strSql = "select * from YX_Product where YX_Veri=0 ";
                    break;
                case 3:
                    strSql = "select * from yx_buyproduct where 1=1 ";
                    break;
                case 4:
                    strSql = "select * from yx_buyproduct where YX_Veri=0";
                    break;
                case 5:
                    strSql = "select * from yx_buyproduct where YX_Veri=1";
                    break;
            }
            // Restricts to the category IDs that SolsaLio_DB.YX_ParentPath returns for id, placed
            // inside an IN list; an id of 0 skips the filter.
            if (id != 0)
            {
                strSql = strSql + " and YX_Class in (" + SolsaLio_DB.YX_ParentPath(id, "YX_ProductClass") + ") ";
            }

            // The brand filter value is re-read from the query string and converted to int, rather
            // than taken from the parameter, which only decides whether the filter applies.
            if (PinPai != 0)
            {
                strSql = strSql + " and YX_PinPai=" + Convert.ToInt32(Request.QueryString["pinpai"]);
            }
            string wheresearch = "";

            // With a key, type 2 matches an exact ID (ToId turns non-numeric input into 0), type 3
            // matches the name with LIKE after doubling quotes, and type 4 matches the user ID
            // looked up by a LIKE on user name. For example, type "3" with key "red" adds " and
            // yx_productname like '%red%'".
            if (searchkey != "")
            {
                switch (searchtype)
                {
                    case "1": wheresearch = ""; break;
                    case "2": wheresearch = " and yx_id=" + ToId(searchkey); break;
                    case "3": wheresearch = " and yx_productname like '%" + searchkey.Replace("'", "''") + "%'"; break;
                    // YX_Execint returns a single user ID for the name search, so only one
                    // matching user's rows are listed.
                    case "4": wheresearch = "  and yx_userid=" + Exc_sql.YX_Execint("select yx_userid from YX_UserInfo where yx_user like '%" + searchkey.Replace("'", "''") + "%'") + ""; break;
                    case "5": wheresearch = " and yx_veri=1"; break;
                    case "6": wheresearch = " and yx_veri=0"; break;
                    case "7": wheresearch = " and yx_sm=1"; break;
                    case "8": wheresearch = " and yx_tj=1"; break;
                    case "9": wheresearch = " and yx_tprice=1"; break;
                    case "10": wheresearch = " and yx_display=1"; break;
                }
            }
            else
            {
                // Without a key, only the flag filters 5–10 apply; types 2–4 add nothing and the
                // full list for the mode is shown.
                switch (searchtype)
                {
                    case "1": wheresearch = ""; break;
                    case "5": wheresearch = " and yx_veri=1"; break;
                    case "6": wheresearch = " and yx_veri=0"; break;
                    case "7": wheresearch = " and yx_sm=1"; break;
                    case "8": wheresearch = " and yx_tj=1"; break;
                    case "9": wheresearch = " and yx_tprice=1"; break;
                    case "10": wheresearch = " and yx_display=1"; break;
                }
            }

            // Newest rows first; the paging below relies on this stable order so page 2 continues
            // where page 1 ended.
            strSql = strSql + wheresearch + " order by yx_addtime desc";
            SolsaLio_DB product_db = new SolsaLio_DB();
            DataSet ds_product = product_db.Db_ds(strSql, "YX_Product");



            // The grid choice follows the same mode split as the panels in Page_Load.
            if (flag == 3 || flag == 4 || flag == 5)
            {
                dg2.DataSource = datalistbind(ds_product.Tables["YX_Product"], searchkey, searchtype);
                dg2.DataBind();
            }
            else
            {
                dg1.DataSource = datalistbind(ds_product.Tables["YX_Product"], searchkey, searchtype);
                dg1.DataBind();
            }

        }
        catch (Exception e)
        {
            // Errors are written into the page instead of being rethrown; finally still closes
            // Exc_sql.
            Response.Write(e.Message);
        }
        finally { Exc_sql.Close(); }

    }
    /// <summary>
    /// Wraps the table's view in a PagedDataSource of 20 rows per page, chooses the page from the
    /// 1-based iPage request value and fills the page labels, navigation links and page dropdown.
    /// The links repeat every filter so the next request rebuilds the same query.
    /// </summary>
    private PagedDataSource datalistbind(DataTable dt, string searchkey, string searchtype)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dt.DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;

        // Both branches do the same work; the first fills the purchase-list controls (Label3/4,
        // prev1, start1, next1, max1, iPage1) and the second the product-list controls.
        if (fla == 3 || fla == 4 || fla == 5)
        {
            int i;
            if (Request["iPage"] != null)
            {
                // Worked example: 45 rows give PageCount 3; iPage=2 sets CurrentPageIndex 1 and
                // shows rows 21–40; with no iPage, page 1 is shown.
                i = Convert.ToInt32(Request["iPage"]);
            }
            else
            {
                i = 1;
            }
            // Page numbers in requests are 1-based, while CurrentPageIndex is 0-based.
            pds.CurrentPageIndex = i - 1;
            Label3.Text = "当前页：第" + i.ToString() + "/" + pds.PageCount + "页";
            Label4.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
            if (!pds.IsFirstPage)
            {
                // Without a previous page, the link keeps whatever NavigateUrl it already had.
                prev1.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&iPage=" + (i - 1) + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"];
            }
            start1.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&iPage=1&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"] + "";
            if (!pds.IsLastPage)
            {
                // The "next" link uses the key "ipage". It still works because request value
                // lookups ignore key case, so Request["iPage"] finds it.
                next1.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&ipage=" + (i + 1) + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"] + "";
            }
            max1.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&iPage=" + pds.PageCount + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"] + "";

            // The page dropdown is filled once on the first request; on postback its items come
            // back from view state instead of being added again.
            if (!IsPostBack)
            {
                for (int k = 1; k < pds.PageCount + 1; k++)
                {
                    iPage1.Items.Add(new ListItem(k.ToString() + "页", k.ToString()));
                }
            }
        }
        else
        {
            // Product-list branch, same steps as above with dg1's paging controls.
            int i;
            if (Request["iPage"] != null)
            {
                i = Convert.ToInt32(Request["iPage"]);
            }
            else
            {
                i = 1;
            }
            pds.CurrentPageIndex = i - 1;
            Label1.Text = "当前页：第" + i.ToString() + "/" + pds.PageCount + "页";
            Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
            if (!pds.IsFirstPage)
            {
                prev.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&iPage=" + (i - 1) + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"];
            }
            start.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&iPage=1&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"] + "";
            if (!pds.IsLastPage)
            {
                next.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&ipage=" + (i + 1) + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"] + "";
            }
            max.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&iPage=" + pds.PageCount + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"] + "";
            if (!IsPostBack)
            {
                for (int k = 1; k < pds.PageCount + 1; k++)
                {
                    iPage.Items.Add(new ListItem(k.ToString() + "页", k.ToString()));
                }
            }

        }

        return pds;
    }
    #endregion
    #region 绑定分页
    /// <summary>
    /// Rebinds the list after a postback, taking the page number from the selected item of iPage or
    /// iPage1 instead of the iPage request value. It repeats bind's query building and
    /// datalistbind's paging in one method, and its result replaces the binding Page_Load already
    /// made.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        string strSql = "";
        if (YX_flag == null)
        {
            fla = 0;
        }
        else
        {
            fla = Convert.ToInt16(YX_flag);
        }



        switch (fla)
        {
            case 0: strSql = "select * from YX_Product where 1=1 ";
                break;
            case 1: strSql = "select * from YX_Product where YX_Veri=1 ";
                break;
            case 2: strSql = "select * from YX_Product where YX_Veri=0 ";
                break;
            case 3: strSql = "select * from yx_buyproduct where 1=1";
                break;
            case 4: strSql = "select * from yx_buyproduct where YX_Veri=0";
                break;
            case 5: strSql = "select * from yx_buyproduct where YX_Veri=1";
                break;
        }
        // Unlike bind, the flag filters 5–10 below are added whether or not a key is present, and
        // a type of "1" or any unlisted value adds nothing.
        if (searchkey != "")
        {
            switch (searchtype)
            {
                case "2": strSql = strSql + " and yx_id=" + ToId(searchkey); break;
                case "3": strSql = strSql + " and yx_productname like '%" + searchkey.Replace("'", "''") + "%'"; break;
                case "4": strSql = strSql + "  and yx_userid=" + Exc_sql.YX_Execint("select yx_userid from YX_UserInfo where yx_user like '%" + searchkey.Replace("'", "''") + "%'") + ""; break;
            }
        }
        // searchkey and searchtype are the fields set in Page_Load during this same request.
        switch (searchtype)
        {
            case "5": strSql = strSql + " and yx_veri=1"; break;
            case "6": strSql = strSql + " and yx_veri=0"; break;
            case "7": strSql = strSql + " and yx_sm=1"; break;
            case "8": strSql = strSql + " and yx_tj=1"; break;
            case "9": strSql = strSql + " and yx_tprice=1"; break;
            case "10": strSql = strSql + " and yx_display=1"; break;
        }

        int id;
        id = 0;
        // classroot and pinpai are read through Request[...] here, so form fields with those names
        // count as well as query values; empty or missing values mean no filter.
        if (System.Web.HttpContext.Current.Request["classroot"] != null)
        {
            if (System.Web.HttpContext.Current.Request["classroot"] != "")
            {
                id = Convert.ToInt32(System.Web.HttpContext.Current.Request["classroot"]);
            }
            else
            {
                id = 0;
            }
        }
        else
        {
            id = 0;
        }
        if (System.Web.HttpContext.Current.Request["pinpai"] != null)
        {
            if (System.Web.HttpContext.Current.Request["pinpai"] != "")
            {
                PinPai = Convert.ToInt32(System.Web.HttpContext.Current.Request["pinpai"]);
            }
            else
            {
                PinPai = 0;
            }
        }
        else
        {
            PinPai = 0;
        }
        if (id != 0)
        {
            strSql = strSql + " and YX_Class in (" + SolsaLio_DB.YX_ParentPath(id, "YX_ProductClass") + ") ";
        }

        if (PinPai != 0)
        {
            strSql = strSql + " and YX_PinPai=" + PinPai;
        }
        strSql = strSql + " order by yx_addtime desc";

        SolsaLio_DB db = new SolsaLio_DB();
        DataSet myDataSet2 = db.Db_ds(strSql, "tab2");
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = myDataSet2.Tables["tab2"].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int i;


        // Same control split as datalistbind: modes 3–5 use the dg2 controls, all others use dg1.
        if (fla == 3 || fla == 4 || fla == 5)
        {

            // The dropdown values are the 1-based page numbers that datalistbind added, so "3"
            // selects CurrentPageIndex 2.
            if (this.iPage1.SelectedValue != null)
            {
                i = Convert.ToInt32(this.iPage1.SelectedValue);
            }
            else
            {
                i = 1;
            }
            pds.CurrentPageIndex = i - 1;
            Label3.Text = "当前页：第" + i.ToString() + "/" + pds.PageCount + "页";
            Label4.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
            if (!pds.IsFirstPage)
            {
                prev1.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&iPage=" + (i - 1) + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"];
            }
            start1.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&iPage=1&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"] + "";
            if (!pds.IsLastPage)
            {
                next1.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&ipage=" + (i + 1) + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"] + "";
            }
            max1.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&iPage=" + pds.PageCount + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"] + "";

            if (!IsPostBack)
            {
                for (int k = 1; k < pds.PageCount + 1; k++)
                {
                    iPage1.Items.Add(new ListItem(k.ToString() + "页", k.ToString()));
                }
            }
            // Binding here, after paging is set up, is what makes the grid show the chosen page.
            dg2.DataSource = pds;
            dg2.DataBind();

        }
        else
        {
            if (this.iPage.SelectedValue != null)
            {
                i = Convert.ToInt32(this.iPage.SelectedValue);
            }
            else
            {
                i = 1;
            }
            pds.CurrentPageIndex = i - 1;
            Label1.Text = "当前页：第" + i.ToString() + "/" + pds.PageCount + "页";
            Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
            if (!pds.IsFirstPage)
            {
                prev.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&iPage=" + (i - 1) + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"];
            }
            start.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&iPage=1&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"] + "";
            if (!pds.IsLastPage)
            {
                next.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&ipage=" + (i + 1) + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"] + "";
            }
            max.NavigateUrl = Request.CurrentExecutionFilePath + "?searchkey=" + searchkey + "&searchtype=" + searchtype + "&iPage=" + pds.PageCount + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"] + "";

            if (!IsPostBack)
            {
                for (int k = 1; k < pds.PageCount + 1; k++)
                {
                    iPage.Items.Add(new ListItem(k.ToString() + "页", k.ToString()));
                }
            }

            dg1.DataSource = pds;
            dg1.DataBind();

        }
    }
    #endregion
    #region 成员变量
    /// <summary>
    /// Both start empty so bind and sic can compare against "" when no search was requested; an
    /// empty searchtype matches no case and adds no filter.
    /// </summary>
    protected string searchkey = "";
    private string searchtype = "";
    #endregion
    #region 返回字段名称
    /// <summary>
    /// Returns the HTML-encoded YX_ClassName for a category ID through the Re_dr(id, table)
    /// overload, or "" when no row matches or an error occurs; the error text is written into the
    /// page.
    /// </summary>
    public string Ret_name(int YX_ID)

    {
        string name = "";
        try
        {
            Exc_sql.Open();
            SqlDataReader drclass = Exc_sql.Re_dr(YX_ID, "YX_ProductClass");
            if (drclass.Read())
            {
                name = HttpUtility.HtmlEncode(drclass["YX_ClassName"].ToString());
            }


        }
        catch (Exception e)
        {
            Response.Write(e.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
        return name;
    }
    /// <summary>
    /// Returns the HTML-encoded user name for a user ID; any exception, for example when no value
    /// comes back to call ToString on, yields "".
    /// </summary>
    public string Ret_User(int userid)
    {
        try
        {
            return HttpUtility.HtmlEncode(Exc_sql.YX_GetObj("select yx_user from YX_UserInfo where yx_userid=" + userid + "").ToString());
        }
        catch
        {
            return "";
        }
    }
    /// <summary>
    /// Same pattern as Ret_name but for YX_PinPai and YX_PinPaiName; "" when not found.
    /// </summary>
    public string Ret_PinPai(int YX_ID)

    {
        string name = "";
        try
        {
            Exc_sql.Open();
            SqlDataReader drclass = Exc_sql.Re_dr("select * from YX_PinPai where YX_ID=" + YX_ID);
            if (drclass.Read())
            {
                name = HttpUtility.HtmlEncode(drclass["YX_PinPaiName"].ToString());
            }


        }
        catch (Exception e)
        {
            Response.Write(e.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
        return name;
    }
    /// <summary>
    /// Wraps encoded text in a span coloured red when bs is 1 and grey for any other value, for
    /// example Ret_stat(0, "x") gives a grey "x".
    /// </summary>
    public string Ret_stat(int bs, string str)
    {
        string bsstr = "";
        if (bs == 1)
        {
            bsstr = "<span style='color:red'>" + HttpUtility.HtmlEncode(str) + "</span>";
        }
        else
        {
            bsstr = "<span style='color:#cccccc'>" + HttpUtility.HtmlEncode(str) + "</span>";
        }
        return bsstr;
    }
    /// <summary>
    /// Both states use red; only the label text differs between 1 and every other value.
    /// </summary>
    public string Ret_stat(int bs)
    {
        string bsstr = "";
        if (bs == 1)
        {
            bsstr = "<span style='color:red'>已审核</span>";
        }
        else
        {
            bsstr = "<span style='color:red'>未审核</span>";
        }
        return bsstr;
    }
    /// <summary>
    /// Returns the action label for the opposite of the current state: the cancel label when bs is
    /// 1, the approve label otherwise.
    /// </summary>
    public string Ret_stat1(int bs)
    {
        string bsstr = "";
        if (bs == 1)
        {
            bsstr = "取消审核";
        }
        else 
        {
           bsstr = "审核";
        }
        return bsstr;
    }
    #endregion
    #region ItemDataBound设置有数据的行为
    /// <summary>
    /// ItemIndex is -1 for header, footer and pager rows, so only data rows get the background
    /// colour and hover script.
    /// </summary>
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1)
            return; //当对象为头的时候不执行任何操作
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        // The attribute name carries part of the script, so it renders as
        // onMouseOver=this.style.backgroundColor="#EDEBEF"; the browser runs that text as the
        // handler and sets the row colour.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");

    }
    /// <summary>
    /// Same row styling as dg1_ItemDataBound, for the purchase grid.
    /// </summary>
    protected void dg2_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1)
            return; //当对象为头的时候不执行任何操作
       
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");

    }
    #endregion
    /// <summary>
    /// Applies DropDownList1's batch action to YX_Product. Actions 0/10 set YX_Veri to 1/0, 1
    /// deletes the chosen rows and their small image files, 2/3 set YX_Sm, 4/5 set YX_TPrice and
    /// 6/7 set YX_Tj. Actions 8 and 9 ignore the selection and act on the whole table. It ends by
    /// redirecting to the product list.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        YX_sql ysql = new YX_sql();
        ysql.Open();
        string mb = DropDownList1.SelectedValue;
        // Checked boxes that share the name YX_CH are posted as one comma-joined string, such as
        // "4,9,15".
        string js = Request.Form["YX_CH"];
        string sql = "";
        if (js != "" && js != null)
        {
            // From here on, js holds only integers; for example "4, x,15" becomes "4,15".
            js = SafeIdList(js);
            switch (mb)
            {
                case "0": sql = "update YX_Product set YX_Veri=1 where YX_ID in (" + js + ")"; break;
                case "1":
                    // The image paths are read before the rows are deleted, because after the
                    // delete they could no longer be found.
                    sql = "select YX_Spic from YX_Product where YX_ID in (" + js + ")";
                    SqlDataAdapter mycommand = new SqlDataAdapter(sql, ysql.con);
                    DataSet dataset = new DataSet();
                    mycommand.Fill(dataset, "tbl");
                    for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                    {
                        string Thisfile = dataset.Tables[0].Rows[i][0].ToString();
                        // Each stored YX_Spic path is resolved against the folder two levels above
                        // this page, and only files that exist are deleted.
                        string ThisFilePath = Server.MapPath("..\\..\\") + Thisfile;
                        if (System.IO.File.Exists(ThisFilePath)) //判断文件是否存在
                        {
                            System.IO.File.Delete(ThisFilePath);  //删除文件
                        }
                    }
                    sql = "delete from YX_Product where YX_ID in (" + js + ")";
                    break;
                case "2": sql = "update YX_Product set YX_Sm=1 where YX_ID in (" + js + ")"; break;
                case "3": sql = "update YX_Product set YX_Sm=0 where YX_ID in (" + js + ")"; break;
                case "4": sql = "update YX_Product set YX_TPrice=1 where YX_ID in (" + js + ")"; break;
                case "5": sql = "update YX_Product set YX_TPrice=0 where YX_ID in (" + js + ")"; break;
                case "6": sql = "update YX_Product set YX_Tj=1 where YX_ID in (" + js + ")"; break;
                case "7": sql = "update YX_Product set YX_Tj=0 where YX_ID in (" + js + ")"; break;
                case "10": sql = "update YX_Product set YX_Veri=0 where YX_ID in (" + js + ")"; break;
            }
        }
        #region 清空表并删除所有商品图片
        // Action 8 empties the YX_UpFile\Small folder and then deletes every product row. When the
        // folder does not exist it is created instead.
        if (mb == "8")
        {
            string saveDirectory = Server.MapPath("..\\..\\") + "YX_UpFile\\Small";
            if (Directory.Exists(saveDirectory))
            {
                string[] delfile = Directory.GetFileSystemEntries(saveDirectory);
                foreach (string file in delfile)
                {
                    if (File.Exists(file))
                        File.Delete(file);
                }
                Directory.Delete(saveDirectory);//删除该文件夹
                Response.Write(saveDirectory + " 文件夹删除成功");
            }
            else
            {
                //不存在文件夹则建立文件夹
                Directory.CreateDirectory(saveDirectory);//根据path路径创建文件夹
            }
            // Replaces any SQL built from the selection above, so the whole table is deleted.
            sql = "delete from YX_Product";
        }
        #endregion
        #region 清除所有商品审核状态
        else if (mb == "9")
        {
            // Sets every product's YX_Veri to 1, selection or not.
            sql = "update YX_Product set YX_Veri=1";
        }
        #endregion

        ysql.YX_ExecSql(sql);
        ysql.Close();
        // Redirecting back to the list after the change means a browser refresh does not repost
        // the batch action.
        Response.Redirect("AddProduct.aspx?YX_FS=Admin");
    }
    /// <summary>
    /// Toggles one product's verification when the fsh request value is present. fver must also be
    /// present, because ToString is called on it. fver 0 sets YX_Veri to 1 and fver 1 sets it to 0.
    /// Runs from Page_Load before anything else and ends with a redirect.
    /// </summary>
    private void dgsh()
    {

        string sql = "";
        YX_sql ysql = new YX_sql();
        if (Request["fsh"] != null)
        {
            ysql.Open();
            string YX_dgid = SafeIdList(Request["fsh"]);
            // Example: fsh=12&fver=0 produces "update YX_Product set YX_Veri=1 where YX_ID =
            // (12)".
            string YX_ver = Request["fver"].ToString();
            if (YX_ver == "0")
            {
                sql = "update YX_Product set YX_Veri=1 where YX_ID = (" + YX_dgid + ")";
            }
            else if (YX_ver == "1")
            {
                sql = "update YX_Product set YX_Veri=0 where YX_ID = (" + YX_dgid + ")";
            }
             ysql.YX_ExecSql(sql);
            ysql.Close();
            // The redirect ends the request here, so Page_Load never reaches the list binding when
            // a toggle was applied.
            Response.Redirect("AddProduct.aspx?YX_FS=Admin");
        }
    }
    //购物审核
    private void bgsh()
    {

        // Same toggle as dgsh, but for yx_buyproduct, driven by bsh and bver; afterwards it
        // redirects to the purchase list filtered to mode 5.
        string sql = "";
        YX_sql ysql = new YX_sql();
        if (Request["bsh"] != null)
        {
            ysql.Open();
            string YX_bg = SafeIdList(Request["bsh"]);
            string YX_bver = Request["bver"].ToString();
            if (YX_bver == "0")
            {
                sql = "update yx_buyproduct set YX_Veri=1 where YX_ID = (" + YX_bg + ")";
            }
            else if (YX_bver == "1")
            {
                sql = "update yx_buyproduct set YX_Veri=0 where YX_ID = (" + YX_bg + ")";
            }
            ysql.YX_ExecSql(sql);
            ysql.Close();
            Response.Redirect("AddProduct.aspx?YX_FS=Admin&YX_fla=5");
        }
    }

    //批量删除购物内容
    protected void Button3_Click(object sender, EventArgs e)
    {
        //批量操作
        YX_sql ysql = new YX_sql();
        // Applies DropDownList4's batch action to YX_BuyProduct. Actions 0/1 set YX_Veri to 1/0 on
        // the checked IDs and 2 deletes them along with their small image files. Actions 3 and 4
        // act on the whole table. It ends by redirecting to purchase mode 3.
        ysql.Open();
        string mb = DropDownList4.SelectedValue;
        string js = Request.Form["YX_CH"];
        string sql = "";
        if (js != "" && js != null)
        {
            js = SafeIdList(js);
            switch (mb)
            {
                // js was reduced to integers by SafeIdList above, so it goes straight into the IN
                // list.
                case "0": sql = "update YX_BuyProduct set YX_Veri=1 where YX_ID in (" + js + ")"; break;
                case "1": sql = "update YX_BuyProduct set YX_Veri=0 where YX_ID in (" + js + ")"; break;
                case "2":
                    sql = "select YX_Spic from YX_BuyProduct where YX_ID in (" + js + ")";
                    SqlDataAdapter mycommand = new SqlDataAdapter(sql, ysql.con);
                    DataSet dataset = new DataSet();
                    mycommand.Fill(dataset, "tbl");
                    for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                    {
                        string Thisfile = dataset.Tables[0].Rows[i][0].ToString();
                        string ThisFilePath = Server.MapPath("..\\..\\") + Thisfile;
                        if (System.IO.File.Exists(ThisFilePath)) //判断文件是否存在
                        {
                            System.IO.File.Delete(ThisFilePath);  //删除文件
                        }
                    }
                    sql = "delete from YX_BuyProduct where YX_ID in (" + js + ")";
                    break;

            }
        }
        #region 清空表并删除所有商品图片
        // Action 3 clears the same YX_UpFile\Small folder as product action 8 and then deletes all
        // purchase rows.
        if (mb == "3")//清空商品图片
        {
            string saveDirectory = Server.MapPath("..\\..\\") + "YX_UpFile\\Small";
            if (Directory.Exists(saveDirectory))
            {
                string[] delfile = Directory.GetFileSystemEntries(saveDirectory);
                foreach (string file in delfile)
                {
                    if (File.Exists(file))
                        File.Delete(file);
                }
                Directory.Delete(saveDirectory);//删除该文件夹
                Response.Write(saveDirectory + " 文件夹删除成功");
            }
            else
            {
                //不存在文件夹则建立文件夹
                Directory.CreateDirectory(saveDirectory);//根据path路径创建文件夹
            }
            sql = "delete from YX_BuyProduct";
        }
        #endregion
        #region 清除所有商品审核状态
        else if (mb == "4")//清除所有商品的审核状态
        {
            // Marks every purchase row verified, whatever was selected.
            sql = "update YX_BuyProduct set YX_Veri=1";
        }
        #endregion
        ysql.YX_ExecSql(sql);
        ysql.Close();
        // Returns to the purchase list with all purchases shown.
        Response.Redirect("AddProduct.aspx?YX_FS=Admin&YX_fla=3");

    }
    /// <summary>
    /// Splits on commas, keeps only pieces that parse as int after trimming and rejoins them with
    /// commas; " 3, x,12" gives "3,12", and input with no numbers gives "". A null argument throws
    /// on Split.
    /// </summary>
    private string SafeIdList(string ids)
    {
        string list = "";
        foreach (string part in ids.Split(','))
        {
            int id;
            if (int.TryParse(part.Trim(), out id))
            {
                list += (list == "" ? "" : ",") + id;
            }
        }
        return list;
    }
    /// <summary>
    /// int.TryParse leaves id at 0 on failure, so non-numeric input such as "abc" searches for ID
    /// 0.
    /// </summary>
    private int ToId(string value)
    {
        int id;
        int.TryParse(value, out id);
        return id;
    }
    #region 审核布尔类型
    /// <summary>
    /// Only 1 maps to true; 0, 2 or any other value gives false.
    /// </summary>
    public bool RetBool(int Stat)
    {
        bool ustat = false;
        if (Stat == 1)
        {
            ustat = true;
        }
        else
        {
            ustat = false;
        }
        return ustat;
    }
    #endregion


    /// <summary>
    /// Fills DropDownList2 with the brands of the category in the YX_ID request value. With no
    /// YX_ID, or when that category has no brands, it adds a single selected item with value "0"
    /// instead.
    /// </summary>
    public void binPinPai()
    {
        Exc_sql.Open();
        string fs = "";

        ListItem li = new ListItem();
        // This early path closes Exc_sql itself because it returns before the query below.
        if (Request["YX_ID"] == null)
        {
            li.Selected = true;
            li.Text = "无品牌";
            li.Value = "0";
            DropDownList2.Items.Add(li);
            Exc_sql.Close();
            return;
        }

        // Convert.ToInt16 keeps the category filter numeric and throws on non-numeric input.
        fs = "select * from YX_PinPai where YX_ClassID=" + Convert.ToInt16(Request["YX_ID"]);
        SqlCommand executive = new SqlCommand(fs, Exc_sql.con);
        // CommandBehavior.CloseConnection closes Exc_sql.con when the reader closes, so this probe
        // only checks whether any brand row exists.
        SqlDataReader readersql = executive.ExecuteReader(CommandBehavior.CloseConnection);
        int YX_si = 0;
        if (readersql.Read())
        {
            YX_si = 1;
        }
        readersql.Close();
        if (YX_si == 1)
        {

            // SqlDataAdapter.Fill opens a closed connection itself and closes it again afterwards,
            // so the same query runs here even though the probe closed the connection.
            SqlDataAdapter mycommand = new SqlDataAdapter(fs, Exc_sql.con);
            DataSet dataset = new DataSet();
            mycommand.Fill(dataset, "tabP");
            DropDownList2.DataSource = dataset.Tables["tabP"].DefaultView;
            DropDownList2.DataValueField = "YX_ID";
            DropDownList2.DataTextField = "YX_PinPaiName";
            DropDownList2.DataBind();

        }
        else
        {


            li.Selected = true;
            li.Text = "无品牌";
            li.Value = "0";
            DropDownList2.Items.Add(li);
        }
    }


    /// <summary>
    /// Returns HTML for a classroot select listing every category in YX_RootID, YX_OrderID order,
    /// with the YX_ID request value preselected. Changing the selection calls a client-side load
    /// function with the chosen ID.
    /// </summary>
    public string ss()
    {
        Exc_sql.Open();
        string sa;
        sa = "select * from YX_productClass order by YX_RootID,YX_OrderID ";
        SqlDataAdapter mycommand = new SqlDataAdapter(sa, Exc_sql.con);
        DataSet dataset = new DataSet();
        mycommand.Fill(dataset, "Html");
        DataTable dt = dataset.Tables["Html"];
        string re;
        int s;
        if (Request["YX_ID"] == null)
        {
            s = 0;
        }
        else
        {
            s = Convert.ToInt16(Request["YX_ID"]);
        }
        // The markup is emitted as plain text, so the runat attribute in it reaches the browser
        // unchanged.
        re = "<select id=classroot name=classroot runat=server onchange=load(this.options[this.selectedIndex].value)>";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow row = dt.Rows[i];
            // filla starts as null; += on a null string behaves like appending to "", and a null
            // filla adds nothing when YX_DePath is 0.
            string filla = null;
            if (s == Convert.ToInt16(row["YX_ID"]))
            {

                re = re + "<option value=" + row["YX_ID"] + " selected=selected>";
            }
            else
            {
                re = re + "<option value=" + row["YX_ID"] + ">";
            }
            // Top-level categories get one space of indent. Children get two non-breaking spaces
            // per YX_DePath level before the tree mark; for example, depth 2 gives four of them
            // followed by "├" and the name.
            if (Convert.ToInt16(row["YX_ParentID"]) == 0)
            {
                re = re + "&nbsp;" + HttpUtility.HtmlEncode(row["YX_ClassName"].ToString());
            }
            else
            {
                // YX_DePath is taken as the indent depth for rows that have a parent.
                int frt = Convert.ToInt16(row["YX_DePath"]);
                for (int j = 0; j < frt; j++)
                {
                    filla += "&nbsp;&nbsp;";
                }
                re = re + filla + "├" + HttpUtility.HtmlEncode(row["YX_ClassName"].ToString());
            }
            re += "</option>";
        }
        Exc_sql.Close();
        re += "</select>";
        return re;
    }
    /// <summary>
    /// Same category list as ss, but with a leading placeholder option of value 0 and the selection
    /// taken from the classroot query value. 0 is what Page_Load and Button1_Click treat as "no
    /// category".
    /// </summary>
    public string ss1()
    {
        Exc_sql.Open();
        string sa;
        sa = "select * from YX_productClass order by YX_RootID,YX_OrderID ";
        SqlDataAdapter mycommand = new SqlDataAdapter(sa, Exc_sql.con);
        DataSet dataset = new DataSet();
        mycommand.Fill(dataset, "Html");
        DataTable dt = dataset.Tables["Html"];
        string re;
        int s;
        if (Request.QueryString["classroot"] == null)
        {
            s = 0;
        }
        else if (Request.QueryString["classroot"] != "")
        {
            s = Convert.ToInt16(Request.QueryString["classroot"]);
        }
        else
        {
            s = 0;
        }

        // When a category also matches below, two options carry selected; a single-select list
        // then shows the last one, which is the matching category.
        re = "<select id=classroot name=classroot><option value=0 selected=selected>请选择分类</option>";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow row = dt.Rows[i];
            string filla = null;
            if (s == Convert.ToInt16(row["YX_ID"]))
            {

                re = re + "<option value=" + row["YX_ID"] + " selected=selected>";
            }
            else
            {
                re = re + "<option value=" + row["YX_ID"] + ">";
            }
            if (Convert.ToInt16(row["YX_ParentID"]) == 0)
            {
                re = re + "&nbsp;" + HttpUtility.HtmlEncode(row["YX_ClassName"].ToString());
            }
            else
            {
                int frt = Convert.ToInt16(row["YX_DePath"]);
                for (int j = 0; j < frt; j++)
                {
                    filla += "&nbsp;&nbsp;";
                }
                re = re + filla + "├" + HttpUtility.HtmlEncode(row["YX_ClassName"].ToString());
            }
            re += "</option>";
        }
        Exc_sql.Close();
        re += "</select>";
        return re;
    }
    /// <summary>
    /// Returns HTML for a pinpai select of all brands, with a value-0 placeholder first and the
    /// pinpai query value preselected.
    /// </summary>
    public string ss2()
    {
        Exc_sql.Open();
        string sa;
        sa = "select * from YX_PinPai";
        SqlDataAdapter mycommand = new SqlDataAdapter(sa, Exc_sql.con);
        DataSet dataset = new DataSet();
        mycommand.Fill(dataset, "Html");
        DataTable dt = dataset.Tables["Html"];
        string re;
        int s;
        if (Request.QueryString["pinpai"] == null)
        {
            s = 0;
        }
        else if (Request.QueryString["pinpai"] != "")
        {
            s = Convert.ToInt16(Request.QueryString["pinpai"]);
        }
        else
        {
            s = 0;
        }
        // The placeholder value 0 lines up with Page_Load and sic, which skip the brand filter
        // when pinpai is 0.
        re = "<select id=pinpai name=pinpai ><option value=0 selected=selected>请选择品牌</option>";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow row = dt.Rows[i];

            if (s == Convert.ToInt16(row["YX_ID"]))
            {

                re = re + "<option value=" + row["YX_ID"] + " selected=selected>";
            }
            else
            {
                re = re + "<option value=" + row["YX_ID"] + ">";
            }

            // Options are not closed one by one; HTML ends an option when the next one starts, so
            // each name still becomes its own entry.
            re += HttpUtility.HtmlEncode(row["YX_PinPaiName"].ToString());

        }

        // The single closing tag here belongs to the last option.
        re += "</option>";
        Exc_sql.Close();
        re += "</select>";
        return re;
    }
    /// <summary>
    /// Returns the YX_ProSH value from the first YX_WebInfo row, or 0 when the table has no row.
    /// Button1_Click stores it as the new product's YXVeri.
    /// </summary>
    public int RetSH()
    {
        int ret=0;
        string strSql = "select  YX_ProSH from YX_WebInfo";
        Exc_sql.Open();
        SqlCommand command = new SqlCommand(strSql, Exc_sql.con);
        // CloseConnection ties the connection to the reader, so closing the reader below also
        // closes Exc_sql.con.
        SqlDataReader myreader = command.ExecuteReader(CommandBehavior.CloseConnection);
        if (myreader.Read())
        {
            ret= Convert.ToInt32(myreader[0]);
        }
        myreader.Close();
        myreader.Dispose();
        return ret;
    }
}
