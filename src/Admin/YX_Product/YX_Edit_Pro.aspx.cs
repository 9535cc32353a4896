/*
 * Shows four yes/no flags of a product as checkboxes and saves them back to yx_product for the row
 * in YX_MID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

public partial class Admin_YX_Product_YX_Edit_Pro : System.Web.UI.Page
{
    YX_sql Exc_sql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing YX_MID converts to 0.
            int id = Convert.ToInt32(Request["YX_MID"]);
            SolsaLio_Product Chpro = new SolsaLio_Product();
            Chpro.SelectPro(id);
            try
            {
                // A flag equal to 1 checks its box; any other value leaves the box at its markup
                // default.
                if (Chpro.YXTj == 1)
                {
                    CH16.Checked = true;
                }
                if (Chpro.YXsptj == 1)
                {
                    CH15.Checked = true;
                }
                if (Chpro.YXSm == 1)
                {
                    CH14.Checked = true;
                }
                if (Chpro.YXDisplay == 1)
                {
                    CH17.Checked = true;
                }
            }
            catch (Exception ex)
            {
                // The rethrow keeps the original exception as InnerException. Chpro is still
                // closed in the finally block.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                Chpro.Close();
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        int tj = 0;
        int sptj = 0;
        int Sm = 0;
        int dplny = 0;
        // ASP.NET request collections match keys case-insensitively, so this reads the same YX_MID
        // as Page_Load.
        int id = Convert.ToInt32(Request["yx_mid"]);

        if (CH16.Checked)
        {
            tj = 1;
        }
        else
        {
            tj = 0;
        }
        if (CH15.Checked)
        {
            sptj = 1;
        }
        else
        {
            sptj = 0;
        }
        if (CH14.Checked)
        {
            Sm = 1;
        }
        else
        {
            Sm = 0;
        }
        if (CH17.Checked)
        {
            dplny = 1;
        }
        else
        {
            dplny = 0;
        }
        // Every flag is written, so an unchecked box stores 0. For example, only CH16 checked
        // gives YX_Tj=1 and the other three 0.
        string strrec = "update yx_product set YX_Tj=" + tj + ",YX_sptj=" + sptj + ",yx_sm=" + Sm + ",yx_display=" + dplny + " where yx_id=" + id + "";
        Exc_sql.Executesql(strrec);
        Response.Write("<script>alert('操作成功！');location.href='AddProduct.aspx?YX_FS=Admin';</script>");
    }
}
