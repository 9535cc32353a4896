using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace DrabeTra
{
    /// <summary>
    /// 数据库操作类：每个方法在连接关闭时自行打开，用完恢复原状态
    /// </summary>
    public class YX_sql
    {
        public SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
        private SqlDataReader lastReader;

        public struct YX_ProcedureParameter
        {
            public string L_strPName;
            public SqlDbType L_dbtPType;
            public int L_iPSize;
            public object L_obPValue;
            public ParameterDirection L_pdDirection;
        }

        public void Open()
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
        }

        public void Close()
        {
            con.Close();
        }

        //关闭上次留下的读取器，连接未打开时打开连接，返回是否由本次打开
        private bool Ready()
        {
            if (lastReader != null && !lastReader.IsClosed)
            {
                lastReader.Close();
            }
            bool opened = con.State == ConnectionState.Closed;
            Open();
            return opened;
        }

        public void Executesql(string sql)
        {
            YX_ExecSql(sql);
        }

        public int YX_ExecSql(string sql)
        {
            bool opened = Ready();
            try
            {
                return new SqlCommand(sql, con).ExecuteNonQuery();
            }
            finally
            {
                if (opened) Close();
            }
        }

        public SqlDataReader Re_dr(string sql)
        {
            bool opened = Ready();
            SqlCommand cmd = new SqlCommand(sql, con);
            lastReader = opened ? cmd.ExecuteReader(CommandBehavior.CloseConnection) : cmd.ExecuteReader();
            return lastReader;
        }

        public SqlDataReader Re_dr(int id, string table)
        {
            bool opened = Ready();
            SqlCommand cmd = new SqlCommand("select * from " + table + " where YX_ID=@YX_ID", con);
            cmd.Parameters.AddWithValue("@YX_ID", id);
            lastReader = opened ? cmd.ExecuteReader(CommandBehavior.CloseConnection) : cmd.ExecuteReader();
            return lastReader;
        }

        public object YX_GetObj(string sql)
        {
            bool opened = Ready();
            try
            {
                return new SqlCommand(sql, con).ExecuteScalar();
            }
            finally
            {
                if (opened) Close();
            }
        }

        public int YX_Execint(string sql)
        {
            object o = YX_GetObj(sql);
            if (o == null || o == DBNull.Value)
            {
                return 0;
            }
            return Convert.ToInt32(o);
        }

        //执行存储过程，返回存储过程的返回值
        public int YX_PROCEDURE_NonQuery(string name, YX_ProcedureParameter[] pars)
        {
            bool opened = Ready();
            try
            {
                SqlCommand cmd = new SqlCommand(name, con);
                cmd.CommandType = CommandType.StoredProcedure;
                foreach (YX_ProcedureParameter p in pars)
                {
                    SqlParameter sp = new SqlParameter(p.L_strPName, p.L_dbtPType, p.L_iPSize);
                    sp.Value = p.L_obPValue;
                    sp.Direction = p.L_pdDirection;
                    cmd.Parameters.Add(sp);
                }
                SqlParameter ret = cmd.Parameters.Add("@RETURN_VALUE", SqlDbType.Int);
                ret.Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                return Convert.ToInt32(ret.Value);
            }
            finally
            {
                if (opened) Close();
            }
        }
    }
}
