using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace DrabeTra
{
    public class SolsaLio_DB
    {
        public DataSet Db_ds(string sql, string tableName)
        {
            SqlDataAdapter adapter = new SqlDataAdapter(sql, ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
            DataSet ds = new DataSet();
            adapter.Fill(ds, tableName);
            return ds;
        }

        //网站地址，图片路径的前缀
        public string System_Http()
        {
            return ConfigurationManager.AppSettings["http"];
        }

        //返回分类及其所有下级分类的ID，以逗号分隔
        public static string YX_ParentPath(int id, string table)
        {
            SqlDataAdapter adapter = new SqlDataAdapter("select YX_ID from " + table + " where YX_ID=@id or YX_ParentPath like @end or YX_ParentPath like @mid", ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
            adapter.SelectCommand.Parameters.AddWithValue("@id", id);
            adapter.SelectCommand.Parameters.AddWithValue("@end", "%," + id);
            adapter.SelectCommand.Parameters.AddWithValue("@mid", "%," + id + ",%");
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            string ids = id.ToString();
            foreach (DataRow row in dt.Rows)
            {
                if (Convert.ToInt32(row[0]) != id)
                {
                    ids = ids + "," + row[0];
                }
            }
            return ids;
        }
    }
}
