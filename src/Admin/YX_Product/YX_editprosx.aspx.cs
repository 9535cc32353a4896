/*
 * Edits the name and parent of one attribute row in YX_prosx. On first load it reads the row named
 * by YX_id and sets up the prosx1 selector. It keeps the row id in HiddenField1 and the YX_Mid
 * class id in HiddenField2. Button3_Click1 updates the row and returns to that class's attribute
 * list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

public partial class Admin_YX_Product_YX_editprosx : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Exsql.Open();
            // Convert.ToInt16 limits ids to -32768..32767; a larger value throws
            // OverflowException.
            string sqlstrn = "Select * from YX_prosx where YX_ID=" + Convert.ToInt16(Request["YX_id"]) + "";
            SqlCommand cmd = new SqlCommand(sqlstrn, Exsql.con);
            SqlDataReader Rs = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            try
            {
                if (Rs.Read())
                {
                    TextBox1.Text = Rs[3].ToString();
                    // A parent of 0 marks a top-level entry, and prosx1.NOSet is set to 1 for it.
                    if (Convert.ToInt16(Rs["YX_parentID"]) == 0)
                    {
                        this.prosx1.NOSet = 1;
                    }
                    this.prosx1.SelectID = Convert.ToInt16(Rs["YX_parentID"]);
                    prosx1.Classid = Convert.ToInt16(Request.QueryString["YX_Mid"]);
                    HiddenField1.Value = Rs[0].ToString();
                    // YX_Mid must be present, because ToString on a missing value throws
                    // NullReferenceException, even though the line above turned it into 0.
                    HiddenField2.Value = Request.QueryString["YX_Mid"].ToString();
                }
            }
            finally
            {
                Rs.Close();
                Exsql.Close();
            }
        }
    }
    protected void Button3_Click1(object sender, EventArgs e)
    {
        Exsql.Open();
        // The new parent comes from the posted classroot field and the row id from HiddenField1.
        string sqlstr = "update YX_prosx set YX_name='" + DrabeTra_fc.newstr(TextBox1.Text) + "',YX_parentid=" + Convert.ToInt16(Request.Form["classroot"]) + " where YX_ID=" + Convert.ToInt16(HiddenField1.Value) + "";

        SqlCommand cmd = new SqlCommand(sqlstr, Exsql.con);
        cmd.ExecuteNonQuery();
        // HiddenField2 supplies the class id for the return link. The connection is closed only
        // after Show_Msg.
        DrabeTra_fc.Show_Msg("操作成功！", "YX_prosx.aspx?YX_FS=admin&YX_MID=" + Convert.ToInt16(HiddenField2.Value) + "");
        Exsql.Close();

    }
}
