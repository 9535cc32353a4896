/*
 * Edits one product category, chosen by the YX_MID query value. On the first load, Page_Load reads
 * that row, fills ClassName and keeps the row's parent id in YX_ParentID before DataBind runs. ss
 * reads YX_ParentID to mark the parent in a disabled dropdown, so it shows the right parent only
 * after Page_Load has set the field in the same request. Button1_Click saves the name, keywords
 * and description through parameters, then sends the browser to add.aspx. check_name tells whether
 * any other category already uses a name.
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

public partial class Admin_YX_Product_YX_EditClass : System.Web.UI.Page
{
    /// <summary>
    /// Read when the page object is built; a request with no referrer gets the category tree.
    /// </summary>
    private string url = HttpContext.Current.Request.UrlReferrer != null ? HttpContext.Current.Request.UrlReferrer.ToString() : "add.aspx";
    /// <summary>
    /// This field is set only on the first, non-postback load. A new page object is built for each
    /// request, so on a postback it stays 0.
    /// </summary>
    int YX_ParentID;
    public void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing YX_MID makes ToString throw, so the page needs the id in its address.
            string mid = Request.QueryString["YX_MID"].ToString();
            if (!DrabeTra_fc.RteNum(mid))
            {
                // Server.Transfer ends this request's processing, so the lines below run only for
                // a mid that RteNum accepts.
                Server.Transfer("../../erro.html", false);//验证参数是否数字型
            }
           
            // Application["http"] must already hold a value, or ToString throws.
            this.Page.Title = Application["http"].ToString();
            SolsaLio_DB Ct = new SolsaLio_DB();
            DataSet dst = Ct.Db_ds("select * from YX_ProductClass where YX_ID=" + Convert.ToInt16(mid), "temclass");
            if (dst.Tables["temclass"].Rows.Count == 0)
            {
                Server.Transfer("../../erro.html", false);
            }
            // YX_ParentID 0 marks a top-level category.
            YX_ParentID = Convert.ToInt16(dst.Tables["temclass"].Rows[0]["YX_ParentID"]);
            ClassName.Text = dst.Tables["temclass"].Rows[0]["YX_ClassName"].ToString();

            // DataBind evaluates the page's binding expressions only after YX_ParentID and
            // ClassName are set.
            this.Page.DataBind();

        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // On a postback, mid is read again from the address. The RteNum check ran only on the
        // first load, so here only Convert.ToInt16 stands between it and the query.
        string mid = Request.QueryString["YX_MID"].ToString();

        SolsaLio_DB Ct = new SolsaLio_DB();
        DrabeTra.YX_sql YXsql = new DrabeTra.YX_sql();
        string Up = "update YX_ProductClass set YX_ClassName=@YX_ClassName,YX_KeysWord=@YX_KeysWord,YX_ClassTxt=@YX_ClassTxt where YX_ID=" + Convert.ToInt16(mid);
        SqlCommand sqlup = new SqlCommand(Up, YXsql.con);
        sqlup.Parameters.Add(new SqlParameter("@YX_ClassName", SqlDbType.VarChar, 50));
        sqlup.Parameters.Add(new SqlParameter("@YX_KeysWord", SqlDbType.VarChar, 200));
        sqlup.Parameters.Add(new SqlParameter("@YX_ClassTxt", SqlDbType.VarChar, 200));
        sqlup.Parameters[0].Value = ClassName.Text;
        sqlup.Parameters[1].Value = Keys_Words.Text;
        sqlup.Parameters[2].Value = content1.Value;
        // The finally block closes the connection even when the update throws. In that case the
        // success script below is never written.
        YXsql.Open();
        try
        {
            sqlup.ExecuteNonQuery();
        }
        finally
        {
            YXsql.Close();
        }
        // Runs whenever ExecuteNonQuery returns, even when zero rows matched the id.
        Response.Write("<script>alert('操作成功！');location.href='add.aspx'</script>");

    }
    /// <summary>
    /// Builds the whole select tag as HTML text. It starts with a top-level option, then adds one
    /// option per category in YX_RootID, YX_OrderID order, so rows of the same root stay together.
    /// </summary>
    public string ss()
    {
        string strSql = "select * from YX_productClass order by YX_RootID,YX_OrderID ";
        DrabeTra.YX_sql YXsql = new DrabeTra.YX_sql();
        YXsql.Open();
        SqlCommand cmd = new SqlCommand(strSql, YXsql.con);
        SqlDataReader objReader = cmd.ExecuteReader();
       
        string strReturn = "";
        strReturn="<select id=classroot name=classroot runat=server disabled ><option value=0>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";
        while (objReader.Read())
        {
          
            
            string blank = null;

            // A second, selected top-level option is added only if a row has YX_ID 0. With no such
            // row, a top-level category shows the leading option, which the browser displays by
            // default because it comes first.
            if (YX_ParentID == Convert.ToInt16(objReader["YX_ID"]) && YX_ParentID == 0)
            {
                strReturn += " <option value=0  selected>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";

            }
            else if (YX_ParentID == Convert.ToInt16(objReader["YX_ID"]))
            {
                strReturn = strReturn + "<option value=" + objReader["YX_ID"] + " selected>";//判断是否是该分类
            }
            else
            {
                strReturn = strReturn + "<option value=" + objReader["YX_ID"] + ">";
            }
            if (Convert.ToInt16(objReader["YX_ParentID"]) == 0)
            {
                strReturn = strReturn + "&nbsp;" + HttpUtility.HtmlEncode(objReader["YX_ClassName"].ToString());
            }
            else
            {
                // YX_DePath 2, for example, gives four &nbsp; before the ├ mark, so each level
                // shifts the name two spaces further. Root rows get a single &nbsp; and no mark.
                int xx = Convert.ToInt16(objReader["YX_DePath"]);
                for (int i = 0; i < xx; i++)
                {
                    blank = blank + "&nbsp;&nbsp;";
                }
                strReturn = strReturn + blank + "├" + HttpUtility.HtmlEncode(objReader["YX_ClassName"].ToString());
            }
            strReturn += "</option>";
        }
        // The reader is closed before the connection it keeps busy.
        objReader.Close();
        YXsql.Close();
        strReturn += "</select>";
        return strReturn;
    }
    /// <summary>
    /// Returns true only when no category with a YX_ID other than classid has this name. Any error
    /// is written to the response and counts as false, so a failed query rejects the name.
    /// </summary>
    public bool check_name(string classname, int classid)//添加分类检查
    {
        DrabeTra.YX_sql YXsql = new DrabeTra.YX_sql();
        YXsql.Open();
        try
        {
            string commandText = "select count(*) from YX_ProductClass where YX_ClassName=@YX_ClassName and YX_ID<>"+classid;
            SqlCommand cmd = new SqlCommand(commandText, YXsql.con);
            cmd.Parameters.AddWithValue("@YX_ClassName", (object)classname ?? DBNull.Value);
            int countNum = 0;
            // ExecuteScalar returns the single count(*) value, which Convert.ToInt16 turns into a
            // number.
            countNum = Convert.ToInt16(cmd.ExecuteScalar());
            if (countNum == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        catch (Exception e)
        {
            Response.Write(e.Message);
            return false;
        }
        finally
        {
            YXsql.Close();
        }
    }
}
