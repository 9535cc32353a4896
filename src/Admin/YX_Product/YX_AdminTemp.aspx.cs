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

public partial class Admin_YX_Product_YX_AdminTemp : System.Web.UI.Page
{
    /// <summary>
    /// One helper instance serves every handler on this page; each branch below closes it before
    /// leaving.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = Application["http"].ToString();

        // The query string selects one action per request: Del, Edit, SZ or Add; anything else
        // falls through to the paged list.
        string FS, Flag, NID, Action;
        FS = Request.QueryString["YX_FS"];
        Flag = Request.QueryString["Flag"];
        NID = Request.QueryString["YX_MID"];
        Action = Request.QueryString["Action"];
        if (FS == "Del")
        {
            Exc_sql.Open();
            string YX_Content;
            // Convert.ToInt16 throws on a missing or non-numeric YX_MID, so only a whole number in
            // the Int16 range reaches the SQL text.
            YX_Content = "delete from yx_proskin where YX_id=" + Convert.ToInt16(NID);
            this.Exc_sql.YX_ExecSql(YX_Content);
            Exc_sql.Close();
            // Redirecting back to the bare page drops YX_FS, so a browser refresh lists templates
            // instead of repeating the delete.
            Response.Redirect("YX_AdminTemp.aspx");
            Response.End();
            return;
        }
        if (FS == "Edit")
        {
            // Panel1 holds the list; hiding it leaves the edit form showing, and no list is bound
            // on this path.
            this.Panel1.Visible = false;
            string YX_GID;
            YX_GID = "select top 1 * from yx_proskin where YX_id=" + Convert.ToInt16(NID);
            SqlDataReader dr;
            dr = this.Exc_sql.Re_dr(YX_GID);
            if (dr.Read())
            {
                TextBox1.Text = dr[1].ToString();
                TextBox2.Text = dr[2].ToString();
                // The row id goes into the hidden field so botton_Click runs an update instead of
                // an insert.
                HiddenField1.Value = dr[0].ToString();
            }
            dr.Close();
            Exc_sql.Close();
            return;
        }
        if (FS == "SZ")
        {
            string YX_Content;
            // Every row is reset first so that after the second statement exactly one template,
            // the chosen one, has YX_default=1.
            YX_Content = "update yx_proskin set YX_default=0";
            this.Exc_sql.YX_ExecSql(YX_Content);
            YX_Content = "update yx_proskin set YX_default=1 where yx_id=" + Convert.ToInt16(NID);
            this.Exc_sql.YX_ExecSql(YX_Content);
            Exc_sql.Close();
            Response.Redirect("YX_AdminTemp.aspx");
            Response.End();
            return;
        }
        if (FS == "Add")
        {
            // Add shows the empty form; HiddenField1 stays empty, which botton_Click reads as an
            // insert.
            this.Panel1.Visible = false;
            return;
        }
        bind();
        Panel2.Visible = false;
    }
    private void bind()
    {
        try
        {
            string YX_SQL;
            Exc_sql.Open();
            YX_SQL = "select * from yx_proskin order by YX_id desc";
            SolsaLio_DB s = new SolsaLio_DB();
            DataSet ds;
            ds = s.Db_ds(YX_SQL, "yx_proskin");
            dg1.DataSource = datalistbind(ds);
            dg1.DataBind();
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    /// <summary>
    /// Wraps the table in a 20-row pager driven by the iPage request value, which is one-based; 45
    /// rows give 3 pages with 5 rows on page 3.
    /// </summary>
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource S;
        S = new PagedDataSource();
        S.DataSource = dst.Tables[0].DefaultView;
        S.AllowPaging = true;
        S.PageSize = 20;
        int cpindex;

        if (Request["iPage"] != null)
        {
            cpindex = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            cpindex = 1;
        }

        // PagedDataSource counts pages from zero, so iPage=1 maps to index 0.
        S.CurrentPageIndex = (cpindex - 1);

        Label1.Text = "当前页：第" + cpindex.ToString() + "/" + S.PageCount + "页";
        Label2.Text = "共有" + S.DataSourceCount + "条记录　" + S.PageSize + "/页";
        if (!(S.IsFirstPage))
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (cpindex - 1) + "&Stat=" + HttpUtility.UrlEncode(Request["Stat"]);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&Stat=" + HttpUtility.UrlEncode(Request["Stat"]);
        if (!(S.IsLastPage))
        {
            // The lower-case "ipage" key still matches, because Request lookups ignore case.
            next.NavigateUrl = Request.CurrentExecutionFilePath +
                "?ipage=" + (cpindex + 1) + "&Stat=" + HttpUtility.UrlEncode(Request["Stat"]);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + S.PageCount + "&Stat=" + HttpUtility.UrlEncode(Request["Stat"]);

        // Page numbers are added to the dropdown only on the first load, so postbacks do not list
        // them twice.
        if (!IsPostBack)
        {
            for (int PageIndex = 1; PageIndex < S.PageCount + 1; PageIndex++)
            {
                iPage.Items.Add(new ListItem(PageIndex.ToString() + "页", PageIndex.ToString()));
            }
        }
        return S;

    }
    /// <summary>
    /// Handles a choice in the page dropdown: it reloads the table and pages from the selected
    /// value instead of the query string.
    /// </summary>
    protected void sic(Object sender, EventArgs e)
    {
        string strsql;
        strsql = "select * from yx_proskin order by YX_id desc";
        SolsaLio_DB s = new SolsaLio_DB();
        DataSet ds;
        ds = s.Db_ds(strsql, "yx_proskin");
        PagedDataSource S;
        S = new PagedDataSource();
        S.DataSource = ds.Tables[0].DefaultView;
        S.AllowPaging = true;
        S.PageSize = 20;
        int cpindex;

        if (iPage.SelectedValue != null)
        {
            cpindex = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            cpindex = 1;
        }

        S.CurrentPageIndex = (cpindex - 1);

        Label1.Text = "当前页：第" + cpindex.ToString() + "/" + S.PageCount + "页";
        Label2.Text = "共有" + S.DataSourceCount + "条记录　" + S.PageSize + "/页";
        if (!(S.IsFirstPage))
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (cpindex - 1) + "&Stat=" + HttpUtility.UrlEncode(Request["Stat"]);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&Stat=" + HttpUtility.UrlEncode(Request["Stat"]);
        if (!(S.IsLastPage))
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath +
                "?ipage=" + (cpindex + 1) + "&Stat=" + HttpUtility.UrlEncode(Request["Stat"]);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + S.PageCount + "&Stat=" + HttpUtility.UrlEncode(Request["Stat"]);

        if (!IsPostBack)
        {
            for (int PageIndex = 1; PageIndex < S.PageCount + 1; PageIndex++)
            {
                iPage.Items.Add(new ListItem(PageIndex.ToString() + "页", PageIndex.ToString()));
            }
        }
        dg1.DataSource = S;
        dg1.DataBind();
    }
    protected void dg1_ItemDataBound(Object sender, DataGridItemEventArgs e)
    {
        // Header and footer rows have ItemIndex -1 and keep their own styling.
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#DBE3FA");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    /// <summary>
    /// Turns the YX_default flag into display text: 1 is the default template, any other value is
    /// not.
    /// </summary>
    public string SelRank(int id)
    {
        string Rank_InFor;
        if (id == 1)
            Rank_InFor = "默认";
        else
            Rank_InFor = "否";
        return Rank_InFor;
    }
    protected void botton_Click(object sender, EventArgs e)
    {
        string YX_Content;
        YX_Content = "";
        string value1;
        string value2;
        value1 = Request.Form["TextBox1"].ToString();
        value2 = Request.Form["TextBox2"].ToString();
        SqlCommand MyComm;
        // An empty hidden field means the form was opened through Add; a filled one carries the id
        // of the row being edited.
        if (HiddenField1.Value == "")
        {
            YX_Content = "insert into yx_proskin(yx_skinname,yx_skincontent) values(@yx_skinname,@yx_skincontent)";
            Exc_sql.Open();
            MyComm = new SqlCommand(YX_Content, Exc_sql.con);
            MyComm.Parameters.AddWithValue("@yx_skinname", value1);
            MyComm.Parameters.AddWithValue("@yx_skincontent", value2);
            MyComm.ExecuteNonQuery();
            Exc_sql.Close();
            DrabeTra_fc.Show_Msg("增加成功", "YX_AdminTemp.aspx");
            return;
        }
        YX_Content = "update yx_proskin set yx_skinname=@yx_skinname,yx_skincontent=@yx_skincontent where YX_id=@YX_id";
        Exc_sql.Open();
        MyComm = new SqlCommand(YX_Content, Exc_sql.con);
        MyComm.Parameters.AddWithValue("@yx_skinname", value1);
        MyComm.Parameters.AddWithValue("@yx_skincontent", value2);
        // The id parameter is an Int32 here, while the query-string paths convert ids with Int16.
        MyComm.Parameters.AddWithValue("@YX_id", Convert.ToInt32(HiddenField1.Value));
        MyComm.ExecuteNonQuery();
        Exc_sql.Close();
        DrabeTra_fc.Show_Msg("修改成功", "YX_AdminTemp.aspx");
    }
}
