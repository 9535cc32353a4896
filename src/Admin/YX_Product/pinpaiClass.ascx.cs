using System;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using DrabeTra;

/// <summary>
/// 品牌所属分类的选择，以 classroot 提交，0 为未选择
/// </summary>
public partial class Admin_YX_Product_pinpaiClass : System.Web.UI.UserControl
{
    public int selectmore = 0;
    public string SelectID = "0";

    public string ClassList()
    {
        YX_sql mysql = new YX_sql();
        SqlDataReader dr = mysql.Re_dr("select * from YX_ProductClass order by YX_RootID,YX_OrderID");
        StringBuilder str = new StringBuilder();
        str.Append("<select id=classroot name=classroot" + (selectmore == 1 ? " multiple" : "") + "><option value=0>请选择分类</option>");
        while (dr.Read())
        {
            str.Append("<option value=" + dr["YX_ID"] + (dr["YX_ID"].ToString() == SelectID ? " selected" : "") + ">");
            for (int i = 0; i < Convert.ToInt32(dr["YX_DePath"]); i++)
            {
                str.Append("&nbsp;&nbsp;");
            }
            str.Append((Convert.ToInt32(dr["YX_ParentID"]) == 0 ? "" : "├") + HttpUtility.HtmlEncode(dr["YX_ClassName"].ToString()) + "</option>");
        }
        dr.Close();
        str.Append("</select>");
        return str.ToString();
    }
}
