/*
 * Admin page that acts on a product according to the YX_FS query value and the row id in YX_MID.
 * On first load, "Admin_KC" shows the product's stock count in Edit_Num. "Del" deletes a product's
 * picture file and its YX_Product row, then returns to the product list. "Del1" does the same for
 * a yx_buyproduct row and then goes back to the referring page. Button3_Click writes the edited
 * stock count back to YX_Product for the same YX_MID.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;

public partial class Admin_YX_Product_Edit_Num : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            SolsaLio_Product Pro = new SolsaLio_Product();
            int id;
            // At most one of the three branches runs, because each compares the same query value
            // with a different literal. Pro is opened and closed inside whichever branch uses it.
            if (Request.QueryString["YX_FS"] == "Admin_KC")
            {
                // The conversion runs only when RteNum accepts YX_MID. Otherwise the script alert
                // steps back in the browser history and Page_Load returns without touching the
                // database.
                if (DrabeTra_fc.RteNum(Request.QueryString["YX_MID"]))
                {
                    id = Convert.ToInt32(Request.QueryString["YX_MID"]);
                    Pro.Open();
                    Pro.SelectPro(id);
                    Edit_Num.Text = Pro.YXKcNum.ToString();
                    Pro.Close();
                }
                else
                {
                    Response.Write("<script>alert('非法参数');history.back()</script>");
                    return;
                }
            }
            if (Request.QueryString["YX_FS"] == "Del")
            {
                string wid = Request.QueryString["YX_MID"];

                YX_sql xsql = new YX_sql();

                string str = "select YX_Spic from YX_Product where YX_ID =@YX_ID";
                SqlDataAdapter sda = new SqlDataAdapter(str, xsql.con);
                // A missing YX_MID is sent as DBNull, so the equality test matches no row.
                sda.SelectCommand.Parameters.AddWithValue("@YX_ID", (object)wid ?? DBNull.Value);
                DataSet ds = new DataSet();
                sda.Fill(ds, "tbl");
                // With no row, picname is empty and path is just the directory. File.Exists
                // returns false for a directory, so nothing is deleted.
                string picname = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][0].ToString() : "";
                string path = Server.MapPath("..\\..\\") + picname;

                // The picture is removed before the row, because the file name can only be read
                // while the row still exists.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                Pro.Open();

                Pro.YX_Del("YX_Product", wid);

                Pro.Close();

                Response.Redirect("AddProduct.aspx?YX_FS=Admin");
            }

            if (Request.QueryString["YX_FS"] == "Del1")
            {
                string wid = Request.QueryString["YX_MID"];

                YX_sql xsql = new YX_sql();

                string str = "select YX_Spic from yx_buyproduct where YX_ID =@YX_ID";
                SqlDataAdapter sda = new SqlDataAdapter(str, xsql.con);
                sda.SelectCommand.Parameters.AddWithValue("@YX_ID", (object)wid ?? DBNull.Value);
                DataSet ds = new DataSet();
                sda.Fill(ds, "tbl");
                string picname = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][0].ToString() : "";
                string path = Server.MapPath("..\\..\\") + picname;

                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                Pro.Open();

                Pro.YX_Del("yx_buyproduct", wid);

                Pro.Close();

                // Goes back to the referring page when the browser sent one; otherwise it goes to
                // the product list with YX_fla=3.
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "AddProduct.aspx?YX_FS=Admin&YX_fla=3");
            }

        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Convert.ToInt32 throws on non-numeric text before any database work. A missing YX_MID
        // becomes 0.
        int YX_KCNUM = Convert.ToInt32(Edit_Num.Text);
        int YX_ID = Convert.ToInt32(Request.QueryString["YX_MID"]);
        string sqlstr = "update YX_Product set YX_KcNum=" + YX_KCNUM + " where YX_ID=" + YX_ID;
        YX_sql ys = new YX_sql();
        ys.Open();
        // The finally block closes the connection even if the update throws. The alert runs only
        // after a successful update.
        try
        {
            ys.YX_ExecSql(sqlstr);
            Response.Write("<script>alert('操作成功！');location.href='AddProduct.aspx?YX_FS=Admin';</script>");
        }
        finally
        {
            ys.Close();
        }
    }
}
