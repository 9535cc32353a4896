/*
 * Saves one uploaded image under YX_UpFile\Small with a generated name. A script then puts its
 * relative path into the parent frame's form1.imgUrl field. Only gif, jpg, jpeg and bmp extensions
 * pass; any other gets an alert and reloads this page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_YX_Product_YX_Upfile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e) {
        if (FileUpload1.PostedFile != null) {
            string strDir = "YX_UpFile/Small/";

            string strfilename = FileUpload1.FileName;
            string filename, extention;

            // With no dot, LastIndexOf gives -1 and Substring(0) takes the whole name, so "photo"
            // becomes the extension and fails the check.
            int dot = strfilename.LastIndexOf(".");
            extention = strfilename.Substring(dot + 1).ToLower();

            if (extention != "gif" && extention != "jpg" && extention != "jpeg" && extention != "bmp") //只允许gif jpg jpeg bmp图片
            {
                Response.Write("<script>alert('图片只支持－－－gif|jpg|jpeg|bmp');location.href='YX_Upfile.aspx';</script>");
                // Response.End stops the request here, so a rejected file is never saved.
                Response.End();
            }
            // Only the extension of the client's file name is kept.
            filename = sjname() + "." + extention;

            string strPath = Server.MapPath("~") + "\\YX_UpFile\\Small\\" + filename;
            FileUpload1.PostedFile.SaveAs(strPath);
            Response.Write("<script>parent.document.form1.imgUrl.value='" + strDir + filename + "';</script>");
        }
    }
    public string sjname()  //产生文件随机名
    {
        // Yields 21 characters: a 17-digit timestamp down to milliseconds, then a number from 1000
        // to 9998, since Next excludes its upper bound.
        return DateTime.Now.ToString("yyyyMMddHHmmssfff") + new Random().Next(1000, 9999);
    }
}
