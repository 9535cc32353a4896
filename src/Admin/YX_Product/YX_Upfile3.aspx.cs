/*
 * Saves an uploaded image under YX_UpFile/Small with a timestamp-based name. It then writes a
 * script that puts the relative path into imgUrl2 on the parent page's form1, so the page is meant
 * to run inside a frame of that form.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class Admin_YX_Product_YX_UpFile3 : System.Web.UI.Page
{
    

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (FileUpload1.PostedFile != null)
        {
            string SS = "YX_UpFile/Small/";
            string name = FileUpload1.FileName;
            string tailName, filename;
            // The extension is everything after the first dot, so "a.b.jpg" gives "b.jpg" and is
            // rejected. With no dot, IndexOf returns -1 and the whole name is used.
            int i = name.IndexOf(".");
            tailName = name.Substring(i + 1).ToLower();
            if (tailName != "gif" && tailName != "jpg" &&
             tailName != "jpeg" && tailName != "bmp")
            {
                Response.Write
                ("<script>alert('图片只支持－－－gif|jpg|jpeg|bmp');location.href='YX_Upfile3.aspx';</script>");
                // Response.End ends the request, so the save below runs only for an allowed
                // extension.
                Response.End();
            }

            filename = sjname() + "." + tailName;
            string savepath = Server.MapPath("~") + "\\YX_UpFile\\Small\\" + filename;
            FileUpload1.PostedFile.SaveAs(savepath);
            Response.Write
                ("<script>parent.document.form1.imgUrl2.value='" + SS + filename + "';</script>");
        }
    }

    public string sjname()
    {
        // Produces a millisecond timestamp in the yyyyMMddHHmmssfff format, followed by a random
        // number from 1000 to 9998, since Next excludes its upper bound.
        return DateTime.Now.ToString("yyyyMMddHHmmssfff") + new Random().Next(1000, 9999);
    }

}
