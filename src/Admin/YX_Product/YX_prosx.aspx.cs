/*
 * Manages the parameter rows of a product category: the YX_FS query value picks a mode in
 * Page_Load that shows one of three panels, lists parameters, deletes one, or flips a flag.
 * Top-level parameters have parent id 0, and value rows point at them through YX_parentid, so the
 * grid drills from names down into values through links built by Displaycsz. A category can borrow
 * another category's parameters: chax fills a dropdown from its parent path, Button2_Click stores
 * the chosen id in YX_paientcsid, and bind and sic then query rows under that id. Each action
 * reports through DrabeTra_fc.Show_Msg with a URL back into this page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;

public partial class Admin_YX_Product_YX_prosx : System.Web.UI.Page
{
    /// <summary>
    /// Shared by every handler on the page; methods open and close it around their own statements,
    /// so it holds no open connection between calls.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing YX_FS falls to the default branch, and Convert.ToInt32 turns a missing
            // query value into 0, so a bare request lists the top-level parameters of category 0.
            switch (Request["YX_FS"])
            {
                case "Add": 
                    Panel1.Visible = false;
                    Panel2.Visible = true;
                    Panel3.Visible = false;
                    prosx1.Classid=Convert.ToInt32(Request.QueryString["yx_mid"]);
                    // Keeps the category id across the postback, because Button1_Click and AddPp
                    // read it back from the posted form rather than from the query string.
                    HiddenField1.Value = Convert.ToString(Request.QueryString["yx_mid"]);
                    break;
                case "JXAdd":
                    Panel1.Visible = false;
                    Panel2.Visible = false;
                    Panel3.Visible = true;
                    HiddenField2.Value = Convert.ToString(Request.QueryString["yx_mid"]);
                    // Cleared before chax appends, so the dropdown holds only the entries from
                    // this request.
                    DropDownList1.Items.Clear(); 
                    chax();
                    break;
                case "Del":
                    del();
                    break;
                case "sz":
                    Panel3.Visible = false;
                    Panel2.Visible = false;
                    int id = Convert.ToInt32(Request.QueryString["yx_mid"]);
                    int pid = Convert.ToInt32(Request.QueryString["yx_parentid"]);
                    int check = Convert.ToInt32(Request.QueryString["check"]);
                    // Sets yx_check on the row whose id came in as yx_parentid; the yx_mid value
                    // is only carried into the redirect.
                    Exsql.YX_ExecSql("update yx_prosx set yx_check=" + check + " where yx_id=" + pid + "");
                    // The redirect sends no yx_parentid, so s_area sees 0 and shows the top-level
                    // list again.
                    DrabeTra_fc.Show_Msg("操作成功！", "YX_prosx.aspx?YX_FS=s_area&YX_MID=" + id + "");
                    break;
                case "s_area":
                    int MID = Convert.ToInt32(Request.QueryString["yx_mid"]);
                    int parentid = Convert.ToInt32(Request.QueryString["yx_parentid"]);
                    Panel1.Visible = true;
                    Panel2.Visible = false;
                    // Parent 0 means the grid shows parameter names, so column 2 gets the name
                    // heading; otherwise it lists the values under one parameter and gets the
                    // value heading.
                    if (parentid == 0)
                    {
                        dg1.Columns[2].HeaderText = "参数名称";
                    }
                    else
                    {
                        dg1.Columns[2].HeaderText = "参数值";
                    }
                    bind(MID, parentid);
                    break;
                default:
                    Panel1.Visible = true;
                    Panel2.Visible = false;
                    Panel3.Visible = false;
                    int mid = Convert.ToInt32(Request.QueryString["yx_mid"]);
                    int id1=Convert.ToInt32(Request.QueryString["yx_parentid"]);
                    if (id1 == 0)
                    {
                        dg1.Columns[2].HeaderText = "参数名称";

                    }
                    else
                    {
                        dg1.Columns[2].HeaderText = "参数值";

                    }
                    bind(mid,id1);
                    break;
            }

        }
    }

    public void chax()
    {
        string sql = "";
        string path = "";
        string temp = "";
        string str = "├";
        int classId;
        // TryParse leaves classId at 0 when YX_MID is not a number.
        int.TryParse(Request["YX_MID"].ToString(), out classId);
        sql = "select YX_ParentPath from YX_ProductClass where YX_ID='" + classId + "'";
        SqlDataReader dr = Exsql.Re_dr(sql);


        if (dr.Read())
        {
            path = dr[0].ToString();
        }
       
        dr.Close();


        // YX_ParentPath is a comma list of ancestor ids, and the 0 and empty entries are skipped.
        // Each category found becomes one entry in the inheritance dropdown.
        foreach (string i in path.Split(','))
        {
            if (i.Trim() != "0" && i.Trim() != "")
            {
                sql = "select YX_ClassName,YX_ID from YX_ProductClass where YX_ID=" + Convert.ToInt32(i) + "";

                dr = Exsql.Re_dr(sql);
                if (dr.Read())
                {
                    // Builds an indented tree label. For a path "0,3,7," the first hit (3) gets no
                    // prefix; temp then gains one full-width space, so 7 shows as a space, "├",
                    // and its name.
                    if (temp == "")
                    {
                        str = "";
                    }
                    else
                    {
                        str = "├";
                    }

                    // The item value is the category id, which Button2_Click later stores as
                    // YX_paientcsid.
                    ListItem li = new ListItem(temp + str + dr[0].ToString(), dr[1].ToString());
                    DropDownList1.Items.Add(li);
                    temp = temp + "　";
                }
                dr.Close();
            }
        }
    }

    /// <summary>
    /// 添加参数
    /// </summary>

    private void AddPp(string Name1)
    {

        Exsql.Open();
        string strSql = "insert into YX_prosx (YX_name,YX_parentid,YX_classid) values (@YX_name,@YX_parentid,@YX_Classid)";
        SqlCommand cmd = new SqlCommand(strSql, Exsql.con);
        cmd.Parameters.Add(new SqlParameter("@YX_name", SqlDbType.VarChar, 50));
        cmd.Parameters[0].Value = Name1;
        cmd.Parameters.Add(new SqlParameter("@YX_parentid", SqlDbType.SmallInt));
        // Convert.ToInt16 throws OverflowException for a classroot value outside -32768 to 32767,
        // and the insert does not run.
        cmd.Parameters[1].Value = Convert.ToInt16(Request.Form["classroot"]);
        cmd.Parameters.Add(new SqlParameter("@YX_Classid", SqlDbType.SmallInt));
        // The same id from HiddenField1 is used for the redirect in Button1_Click, so the page
        // reopens in Add mode for that category.
        cmd.Parameters[2].Value = Convert.ToInt32(Request.Form["HiddenField1"]);
        cmd.ExecuteNonQuery();
        Exsql.Close();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The name goes in as a parameter of at most 50 characters.
        AddPp(YX_pp.Text);
        DrabeTra_fc.Show_Msg("操作成功！", "YX_prosx.aspx?YX_FS=Add&YX_MID=" + Convert.ToInt32(Request.Form["HiddenField1"]) + "");
    }
    //删除子类，如果没有子类则删除参数值， 如果有子类同时删除学类
    private void del()
    {
        int id = Convert.ToInt32(Request.QueryString["yx_id"]);
        int mid = Convert.ToInt32(Request.QueryString["YX_MID"]);
        try
        {
            Exsql.Open();
            // Removes only the direct children of the row before the row itself; rows whose parent
            // is one of those children are not touched.
            string strSql = "delete from YX_prosx where YX_parentid=" + id + "";
            SqlCommand cmd1 = new SqlCommand(strSql, Exsql.con);
            cmd1.ExecuteNonQuery();
            strSql = "delete from YX_prosx where YX_ID=" + id + "";
            SqlCommand cmd = new SqlCommand(strSql, Exsql.con);
            cmd.ExecuteNonQuery();
        }
        finally
        {
            // Closes the connection even when a delete throws, after which the exception
            // propagates and no message is shown.
            Exsql.Close();
        }
        // Mode admin matches no case, so the default branch relists the category.
        DrabeTra_fc.Show_Msg("操作成功！", "YX_prosx.aspx?YX_FS=admin&YX_MID=" + mid + "");
    }


    private PagedDataSource datalistbind(System.Data.DataSet dst)
    {
        // These three values are echoed into every navigation link so paging stays in the same
        // mode, category and level.
        string fs = Convert.ToString(Request["YX_FS"]);
        int parentid = Convert.ToInt32(Request["yx_parentid"]);
        int mid = Convert.ToInt32(Request["YX_MID"]);
        PagedDataSource Pds1 = new PagedDataSource();
        Pds1.DataSource = dst.Tables[0].DefaultView;
        Pds1.AllowPaging = true;
        Pds1.PageSize = 20;
        int ipage;
        // Query keys are matched without regard to case, so the lowercase ipage key written into
        // the next link is still found here.
        if (Request["iPage"] != null)
        {
            ipage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            ipage = 1;
        }
        // Pages are 1-based in URLs and 0-based in PagedDataSource. With 45 rows and iPage=2:
        // index 1, PageCount 3, label shows 2/3, prev goes to page 1 and next to page 3.
        Pds1.CurrentPageIndex = ipage - 1;
        Label1.Text = "当前页：第" + ipage.ToString() + "/" + Pds1.PageCount + "页";
        Label2.Text = "共有" + Pds1.DataSourceCount + "条记录　" + Pds1.PageSize + "/页";


        if (!Pds1.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?YX_FS=" + fs + "&yx_parentid=" + parentid + "&YX_MID=" + mid + "&iPage=" + (ipage - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?YX_FS=" + fs + "&yx_parentid=" + parentid + "&YX_MID=" + mid + "&iPage=1";

        if (!Pds1.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?YX_FS=" + fs + "&yx_parentid=" + parentid + "&YX_MID=" + mid + "&ipage=" + (ipage + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?YX_FS=" + fs + "&yx_parentid=" + parentid + "&YX_MID=" + mid + "&iPage=" + Pds1.PageCount;

        // The jump list is filled only on the first request, so a postback does not append
        // duplicate page entries.
        if (!IsPostBack)
        {
            for (int i = 1; i < Pds1.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return Pds1;

    }

    //页面跳转
    protected void sic(object sender, EventArgs e)
    {
        string fs = Convert.ToString(Request["YX_FS"]);
        int parentid = Convert.ToInt32(Request["yx_parentid"]);
        int mid = Convert.ToInt32(Request["YX_MID"]);
        string sql;
        SqlCommand cmd = new SqlCommand("select yx_paientcsid from YX_ProductClass where yx_id=@yx_id", Exsql.con);
        cmd.Parameters.AddWithValue("@yx_id", mid);
        Exsql.Open();
        // ExecuteScalar returns null when the category row is missing; Convert.ToString turns that
        // into "", which falls back to the category's own id.
        string idlist = Convert.ToString(cmd.ExecuteScalar());
        Exsql.Close();
        if (idlist == "")
        {
            idlist = mid.ToString();
        }
        if (parentid == 0)
        {
            sql = "select * from YX_prosx where yx_parentid=0 and yx_classid='" + idlist + "'";
        }
        else
        {
            sql = "select * from YX_prosx where yx_parentid='" + parentid + "' and yx_classid='" + idlist + "'";
        }
        SolsaLio_DB dbs = new SolsaLio_DB();
        DataSet dst = dbs.Db_ds(sql, "loginfo");
        PagedDataSource Pds1 = new PagedDataSource();
        Pds1.DataSource = dst.Tables[0].DefaultView;
        Pds1.AllowPaging = true;
        Pds1.PageSize =20;
        int ipage;
        // The page comes from the jump dropdown, not the query string; the rest mirrors
        // datalistbind, and the grid is bound here directly.
        if (iPage.SelectedValue != null)
        {
            ipage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            ipage = 1;
        }
        Pds1.CurrentPageIndex = ipage - 1;
        Label1.Text = "当前页：第" + ipage.ToString() + "/" + Pds1.PageCount + "页";
        Label2.Text = "共有" + Pds1.DataSourceCount + "条记录　" + Pds1.PageSize + "/页";
        if (!Pds1.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?YX_FS=" + fs + "&yx_parentid=" + parentid + "&YX_MID=" + mid + "&iPage=" + (ipage - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?YX_FS=" + fs + "&yx_parentid=" + parentid + "&YX_MID=" + mid + "&iPage=1";
        if (!Pds1.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?YX_FS=" + fs + "&yx_parentid=" + parentid + "&YX_MID=" + mid + "&ipage=" + (ipage + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?YX_FS=" + fs + "&yx_parentid=" + parentid + "&YX_MID=" + mid + "&iPage=" + Pds1.PageCount;


        if (!IsPostBack)
        {
            for (int i = 1; i < Pds1.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }

        }
        dg1.DataSource = Pds1;
        dg1.DataBind();

    }



    private void bind(int yx_classid, int yx_parentid)
    {
        try
        {
            Exsql.Open();
            string sql="";
            string idlist="";
            // A non-empty yx_paientcsid means the category uses another category's parameters, so
            // that id replaces yx_classid in the row query.
            sql = "select yx_paientcsid from YX_ProductClass where yx_id='" + yx_classid + "'";
            SqlDataReader drs = Exsql.Re_dr(sql);
            if (drs.Read())
            {
                idlist = drs[0].ToString();
            }
            drs.Close();

            if (idlist == null || idlist == "")
            {
                sql = "select * from YX_prosx where YX_classid=" + yx_classid + " and yx_parentid=" + yx_parentid + "";//只绑定主参数
            }
            else
            {
                sql = "select * from YX_prosx where YX_classid='" + idlist + "' and yx_parentid=" + yx_parentid + "";//绑定继承参数二类参数
            }
            SolsaLio_DB dbs = new SolsaLio_DB();
            DataSet dst = dbs.Db_ds(sql, "yx_prosx");
            // datalistbind slices the result to the requested page and sets the labels and links
            // before the grid binds.
            dg1.DataSource = datalistbind(dst);
            dg1.DataBind();
        }
        catch (Exception ex)
        {
            // Any failure is written into the response instead of propagating, and finally still
            // closes the connection.
            Response.Write(ex.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }
    public string RetParent_Name(int ClassID)
    {
        Exsql.Open();
        string str = "";
        string strSql = "Select YX_ClassName from YX_ProductClass where YX_ID=" + ClassID;
        SqlCommand cmd = new SqlCommand(strSql, Exsql.con);
        // CloseConnection makes dr.Close also close Exsql.con; the method returns "" when no
        // category matches.
        SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        if (dr.Read())
        {
            str = dr[0].ToString();
        }
        dr.Close();
        Exsql.Close();
        return str;
    }
    public string Displaycsz(int YX_id, int YX_Mid, string YX_name)
    {
        int id = 0;
        // A missing yx_parentid is null, not "", so it passes this test and Convert.ToInt32(null)
        // still yields 0.
        if (Request.QueryString["yx_parentid"] != "")
        {
            id = Convert.ToInt32(Request.QueryString["yx_parentid"]);
        }
        string str = "";
        if (id == 0)
        {
            // At the top level each name links to s_area with its own id as parent, opening its
            // value list; below that level the name is only HTML-encoded text.
            str = "<a href=?YX_FS=s_area&yx_parentid=" + YX_id + "&YX_MID=" + YX_Mid + ">" + HttpUtility.HtmlEncode(YX_name) + "</a>";
        }
        else
        {
            str =HttpUtility.HtmlEncode(YX_name);
        }
        return str;
    }

    public string Displaydx(int YX_id,int YX_Mid,int check)
    {
        
        int id = 0;
        if (Request.QueryString["yx_parentid"] != "") 
        {
            id = Convert.ToInt32(Request.QueryString["yx_parentid"]);    
        }
        string str = "";
        
        if (id == 0)
        {
            // Shown only at the top level. The link text reflects the current yx_check and the
            // link sends the opposite value: check 1 links with check=0, anything else links with
            // check=1. Value rows get "".
            if (check == 1)
            {
                str = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<a href=?YX_FS=sz&yx_parentid=" + YX_id + "&YX_MID="+YX_Mid+"&check=0>可以多选</a> | &nbsp; ";
            }
            else
            {
                str = "<a href=?YX_FS=sz&yx_parentid=" + YX_id + "&YX_MID="+YX_Mid+"&check=1>不可以多选</a> | &nbsp; ";
            }
        }
      return str;    
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            // Any exception here, including a missing or non-numeric dropdown value, is caught and
            // reported as a failure; both outcomes return to JXAdd using the id kept in
            // HiddenField2.
            int cid=Convert.ToInt32(Request["DropDownList1"].ToString());
           int classId;
           int.TryParse(Request["YX_MID"].ToString(), out classId);
           string strSql = "update YX_ProductClass set YX_paientcsid=" + cid + " where YX_ID='" + classId + "'";
            Exsql.YX_ExecSql(strSql);
        }
        catch
        {
            DrabeTra_fc.Show_Msg("操作失败！", "YX_prosx.aspx?YX_FS=JXAdd&YX_MID=" + Convert.ToInt32(Request.Form["HiddenField2"]) + "");
            return;
        }
        DrabeTra_fc.Show_Msg("操作成功！", "YX_prosx.aspx?YX_FS=JXAdd&YX_MID=" + Convert.ToInt32(Request.Form["HiddenField2"]) + "");
    }
}
