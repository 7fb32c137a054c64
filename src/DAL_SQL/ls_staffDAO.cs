/*
 * Counts the rows of ls_staff on SQL Server and returns that count in a transitinfo. The
 * connection string named GARTATRO must be present in the calling program's configuration, or the
 * lookup fails before any query runs.
 */
using GARTATRO.Model;
using System;
using System.Configuration;
using System.Data.SqlClient;

namespace GARTATRO.DAL_SQL
{
    public class ls_staffDAO
    {
        /// <summary>
        /// 统计员工帐号数(每个帐号占一个授权名额),连接串取调用程序配置中的 GARTATRO
        /// </summary>
        public transitinfo selectconn()
        {
            transitinfo info = new transitinfo();
            // The using block closes the connection even if the open or the query throws.
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["GARTATRO"].ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM ls_staff", conn);
                conn.Open();
                info.rowscount = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return info;
        }
    }
}
