/*
 * Stores one uploaded picture in YX_UpFile\Big under a generated name. A script then writes its
 * relative path into the parent frame's form1.imgUrl2 field. Extensions other than gif, jpg, jpeg
 * or bmp bring an alert and a reload of YX_Upfile2.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_YX_Product_YX_UpFile2 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (FileUpload1.PostedFile != null)
        {
            string strDir = "YX_UpFile/Big/";

            string strfilename = FileUpload1.FileName;
            string filename, extention;

            // When the name has no dot, LastIndexOf returns -1 and Substring(0) keeps the whole
            // name, which then fails the extension test.
            int dot = strfilename.LastIndexOf(".");
            extention = strfilename.Substring(dot + 1).ToLower();

            if (extention != "gif" && extention != "jpg" && extention != "jpeg" && extention != "bmp") //只允许gif jpg jpeg bmp图片
            {
                Response.Write("<script>alert('图片只支持－－－gif|jpg|jpeg|bmp');location.href='YX_Upfile2.aspx';</script>");
                // Ending the response here keeps a rejected file from reaching SaveAs.
                Response.End();
            }
            filename = sjname() + "." + extention;

            // The saved file takes a generated name; the client's own name is dropped.
            string strPath = Server.MapPath("~") + "\\YX_UpFile\\Big\\" + filename;
            FileUpload1.PostedFile.SaveAs(strPath);
            Response.Write("<script>parent.document.form1.imgUrl2.value='" + strDir + filename + "';</script>");
            
        }
    }
    public string sjname()  //产生文件随机名
    {
        // Example shape: 17 timestamp digits down to milliseconds followed by four digits from
        // 1000 to 9998, 21 characters in all.
        return DateTime.Now.ToString("yyyyMMddHHmmssfff") + new Random().Next(1000, 9999);
    }
}
