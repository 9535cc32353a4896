using System;
using System.Data;
using System.Data.SqlClient;

namespace DrabeTra
{
    /// <summary>
    /// 商品
    /// </summary>
    public class SolsaLio_Product
    {
        private YX_sql Exsql = new YX_sql();

        public string YXProductName { get; set; }
        public string YBMa { get; set; }
        public string YXKeysWords { get; set; }
        public string YXSpic { get; set; }
        public string YXBpic { get; set; }
        public string YXProCon { get; set; }
        public string YXProDw { get; set; }
        public string YXProDZ { get; set; }
        public string YXPinPai { get; set; }
        public string zdname1 { get; set; }
        public string zdname2 { get; set; }
        public string zdname3 { get; set; }
        public string zdname4 { get; set; }
        public string zdname5 { get; set; }
        public string zdname6 { get; set; }
        public string zdname7 { get; set; }
        public string zdname8 { get; set; }
        public string zdname9 { get; set; }
        public string zdname10 { get; set; }
        public string zdvalue1 { get; set; }
        public string zdvalue2 { get; set; }
        public string zdvalue3 { get; set; }
        public string zdvalue4 { get; set; }
        public string zdvalue5 { get; set; }
        public string zdvalue6 { get; set; }
        public string zdvalue7 { get; set; }
        public string zdvalue8 { get; set; }
        public string zdvalue9 { get; set; }
        public string zdvalue10 { get; set; }
        public int YXClass { get; set; }
        public int YXTPrice { get; set; }
        public int YXTj { get; set; }
        public int YXsptj { get; set; }
        public int YXSm { get; set; }
        public int YXDisplay { get; set; }
        public int YXProWeight { get; set; }
        public int YXYnDs { get; set; }
        public int YXYnNum { get; set; }
        public int YXStarNum { get; set; }
        public int YXKcNum { get; set; }
        public int YXJF { get; set; }
        public int YXVeri { get; set; }
        public double YXProPrice { get; set; }

        public void Open()
        {
            Exsql.Open();
        }

        public void Close()
        {
            Exsql.Close();
        }

        public void SelectPro(int id)
        {
            SqlDataReader dr = Exsql.Re_dr(id, "YX_Product");
            if (dr.Read())
            {
                YXKcNum = Convert.ToInt32(dr["YX_KcNum"]);
                YXTj = Convert.ToInt32(dr["YX_Tj"]);
                YXsptj = Convert.ToInt32(dr["YX_sptj"]);
                YXSm = Convert.ToInt32(dr["YX_Sm"]);
                YXDisplay = Convert.ToInt32(dr["YX_Display"]);
            }
            dr.Close();
        }

        public void YX_Del(string table, string id)
        {
            Exsql.Open();
            SqlCommand cmd = new SqlCommand("delete from " + table + " where YX_ID=@YX_ID", Exsql.con);
            cmd.Parameters.AddWithValue("@YX_ID", id);
            cmd.ExecuteNonQuery();
        }

        public void Add_Product()
        {
            Exsql.Open();
            SqlCommand cmd = new SqlCommand("insert into YX_Product (YX_ProductName,YX_BMa,YX_KeysWords,YX_Spic,YX_Bpic,YX_ProCon,YX_ProDw,YX_ProDZ,YX_PinPai,zdname1,zdname2,zdname3,zdname4,zdname5,zdname6,zdname7,zdname8,zdname9,zdname10,zdvalue1,zdvalue2,zdvalue3,zdvalue4,zdvalue5,zdvalue6,zdvalue7,zdvalue8,zdvalue9,zdvalue10,YX_Class,YX_TPrice,YX_Tj,YX_Sm,YX_Display,YX_ProWeight,YX_YnDs,YX_YnNum,YX_StarNum,YX_KcNum,YX_JF,YX_Veri,YX_ProPrice) values (@YX_ProductName,@YX_BMa,@YX_KeysWords,@YX_Spic,@YX_Bpic,@YX_ProCon,@YX_ProDw,@YX_ProDZ,@YX_PinPai,@zdname1,@zdname2,@zdname3,@zdname4,@zdname5,@zdname6,@zdname7,@zdname8,@zdname9,@zdname10,@zdvalue1,@zdvalue2,@zdvalue3,@zdvalue4,@zdvalue5,@zdvalue6,@zdvalue7,@zdvalue8,@zdvalue9,@zdvalue10,@YX_Class,@YX_TPrice,@YX_Tj,@YX_Sm,@YX_Display,@YX_ProWeight,@YX_YnDs,@YX_YnNum,@YX_StarNum,@YX_KcNum,@YX_JF,@YX_Veri,@YX_ProPrice)", Exsql.con);
            cmd.Parameters.AddWithValue("@YX_ProductName", (object)YXProductName ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@YX_BMa", (object)YBMa ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@YX_KeysWords", (object)YXKeysWords ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@YX_Spic", (object)YXSpic ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@YX_Bpic", (object)YXBpic ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@YX_ProCon", (object)YXProCon ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@YX_ProDw", (object)YXProDw ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@YX_ProDZ", (object)YXProDZ ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@YX_PinPai", (object)YXPinPai ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdname1", (object)zdname1 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdname2", (object)zdname2 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdname3", (object)zdname3 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdname4", (object)zdname4 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdname5", (object)zdname5 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdname6", (object)zdname6 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdname7", (object)zdname7 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdname8", (object)zdname8 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdname9", (object)zdname9 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdname10", (object)zdname10 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdvalue1", (object)zdvalue1 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdvalue2", (object)zdvalue2 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdvalue3", (object)zdvalue3 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdvalue4", (object)zdvalue4 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdvalue5", (object)zdvalue5 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdvalue6", (object)zdvalue6 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdvalue7", (object)zdvalue7 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdvalue8", (object)zdvalue8 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdvalue9", (object)zdvalue9 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@zdvalue10", (object)zdvalue10 ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@YX_Class", YXClass);
            cmd.Parameters.AddWithValue("@YX_TPrice", YXTPrice);
            cmd.Parameters.AddWithValue("@YX_Tj", YXTj);
            cmd.Parameters.AddWithValue("@YX_Sm", YXSm);
            cmd.Parameters.AddWithValue("@YX_Display", YXDisplay);
            cmd.Parameters.AddWithValue("@YX_ProWeight", YXProWeight);
            cmd.Parameters.AddWithValue("@YX_YnDs", YXYnDs);
            cmd.Parameters.AddWithValue("@YX_YnNum", YXYnNum);
            cmd.Parameters.AddWithValue("@YX_StarNum", YXStarNum);
            cmd.Parameters.AddWithValue("@YX_KcNum", YXKcNum);
            cmd.Parameters.AddWithValue("@YX_JF", YXJF);
            cmd.Parameters.AddWithValue("@YX_Veri", YXVeri);
            cmd.Parameters.AddWithValue("@YX_ProPrice", YXProPrice);
            cmd.ExecuteNonQuery();
        }
    }
}
