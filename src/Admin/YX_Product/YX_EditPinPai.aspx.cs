/*
 * Edits one brand row in YX_PinPai. On first load it fills the text boxes, radio buttons, picture
 * preview and pinpaiClass1 from the row named by YX_MID. It keeps the row id in HiddenField1 and
 * the current picture path in imgUrl for the postback. Button3_Click1 uploads a replacement
 * picture if one was chosen and deletes the old file. It then updates the row and sends the user
 * to the brand list.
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

public partial class Admin_YX_Product_YX_EditPinPai : System.Web.UI.Page
{

    /// <summary>
    /// Both handlers share this object; each opens and closes it around its own query.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    SolsaLio_DB db = new SolsaLio_DB();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Exsql.Open();
            // Convert.ToInt32 turns a missing YX_MID into 0 and throws on non-numeric text.
            string sqlstrn = "Select * from YX_PinPai where YX_ID=" + Convert.ToInt32(Request["YX_MID"]) + "";
            SqlCommand cmd = new SqlCommand(sqlstrn, Exsql.con);
            // CloseConnection makes closing the reader also close Exsql.con, and the Close calls
            // in the finally block run whether or not the read succeeds.
            SqlDataReader Rs = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            try
            {
                if (Rs.Read())
                {
                    // Columns 1 and 0 are read by position, so this depends on the table's column
                    // order.
                    TextBox1.Text = Rs[1].ToString();
                    TextBox2.Text = Rs["YX_panpaicontent"].ToString();
                    imgUrl.Text = Rs["YX_pinpaipic"].ToString();
                    Image.Height = 100;
                    Image.Width = 100;
                    Image.ImageUrl = db.System_Http() + Rs["YX_pinpaipic"].ToString();
                    // A YX_panpaitj of 1 checks RadioButton1 and any other value checks
                    // RadioButton2. Button3_Click1 maps the two buttons back to 1 and 0.
                    if (Convert.ToInt32(Rs["YX_panpaitj"]) == 1)
                    {
                        RadioButton1.Checked = true;
                    }
                    else
                    {
                        RadioButton2.Checked = true;
                    }
                    pinpaiClass1.selectmore = 0;
                    pinpaiClass1.SelectID = Rs["YX_ClassID"].ToString();
                    // The postback update takes its target row from this field, not from the query
                    // string.
                    HiddenField1.Value = Rs[0].ToString();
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
        string PhotoPath = "";
        int jr = 0;
        if (RadioButton1.Checked)
        {
            jr = 1;
        }
        // Trim never returns null, so only the empty check decides. When no file is chosen, the
        // old path in imgUrl is kept.
        if (photo.FileName.Trim() != null && photo.FileName.Trim() != "")
        {
            UploadFilePic UpF = new UploadFilePic();
            UpF._dirUrl = "\\YX_UpFile\\Small\\";
            UpF._weburl = "YX_UpFile/Small/";
            UpF._PicType = "jpeg|jpg|bmp|gif";
            UpF.FileLength = 500;
            UpF.UploadPic(photo);
            PhotoPath = UpF._NewFileName;

            // The old picture is deleted only after a new one has been uploaded, with imgUrl
            // resolved against the site root.
            if (System.IO.File.Exists(Server.MapPath("~") + imgUrl.Text))
                System.IO.File.Delete(Server.MapPath("~") + imgUrl.Text);

        }
        else
        {
            PhotoPath = imgUrl.Text;
        }
        // The class id is read from the posted classroot form field, not from a control property.
        string sqlstr = "update YX_PinPai set YX_PinPaiName='" + DrabeTra_fc.newstr(TextBox1.Text) + "',YX_ClassID=@ClassID,YX_pinpaipic=@PinPaiPic,YX_panpaitj=" + jr + ",YX_panpaicontent=@PanPaiContent where YX_ID=" + Convert.ToInt32(HiddenField1.Value) + "";
        SqlCommand cmd = new SqlCommand(sqlstr, Exsql.con);
        cmd.Parameters.AddWithValue("@ClassID", Request.Form["classroot"]);
        cmd.Parameters.AddWithValue("@PinPaiPic", PhotoPath ?? "");
        cmd.Parameters.AddWithValue("@PanPaiContent", TextBox2.Text);
        Exsql.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            Exsql.Close();
        }
        DrabeTra_fc.Show_Msg("操作成功！", "AdminPPai.aspx?YX_FS=admin");
        // Response.End stops the page after Show_Msg has written its output.
        Response.End();
    }
}
