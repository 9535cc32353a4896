using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using DrabeTra;

/// <summary>
/// 所属参数的选择：分类的一级参数，以 classroot 提交，0 为参数本身
/// </summary>
public partial class Admin_YX_Product_prosx : System.Web.UI.UserControl
{
    public int Classid = 0;
    public int SelectID = 0;
    public int NOSet = 0;

    public string ProsxList()
    {
        StringBuilder str = new StringBuilder();
        str.Append("<select id=classroot name=classroot><option value=0>作为参数</option>");
        if (NOSet != 1)
        {
            YX_sql mysql = new YX_sql();
            mysql.Open();
            SqlCommand cmd = new SqlCommand("select * from YX_prosx where YX_parentid=0 and YX_classid=@classid", mysql.con);
            cmd.Parameters.AddWithValue("@classid", Classid);
            SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            while (dr.Read())
            {
                str.Append("<option value=" + dr["YX_ID"] + (Convert.ToInt32(dr["YX_ID"]) == SelectID ? " selected" : "") + ">├" + HttpUtility.HtmlEncode(dr["YX_name"].ToString()) + "</option>");
            }
            dr.Close();
        }
        str.Append("</select>");
        return str.ToString();
    }
}
