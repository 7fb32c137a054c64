/*
 * Builds a usage-entitlement record from hard-coded settings: an institution name, an allowed
 * connection count, a version tag and an end date. The output method compares the row count from
 * the staff data object's connection query with the allowed count, and sets strstaffnum to a fixed
 * token or to an empty string. The days-remaining method reads the current time from a remote SQL
 * Server through SqlServerTime instead of the local clock. It reports "f" whenever that time
 * cannot be read or parsed. The other methods hand out fixed component and spacing arrays.
 */
using GARTATRO.Model;
using GARTATRO.DAL_SQL;

using System;
using System.Net;
namespace GARTATRO.BLL
{
    public class LSOA01
    {
        /// <summary>
        /// Every call fills and returns this same instance, so all callers share one object.
        /// </summary>
        private readonly ls_OA01info OA01info = new ls_OA01info();
        private readonly ls_staffDAO staffDAO = new ls_staffDAO();
        private readonly mg mg = new mg();
        private readonly string LScompanyname = "江苏省XXXX机构";//定义使用机构名
        /// <summary>
        /// Parsed as a number unless it is exactly "不限", which skips the count check; other
        /// non-numeric text makes Convert.ToInt32 throw.
        /// </summary>
        private readonly string LSregnum = "10";//定义允许连接数量
        private readonly string Lsic = "ic";
        private readonly string[] ProjectAArr = new string[]  { "pub", "zb"};

        private readonly string FixedDate="";//固定截止使用日期,不限使用时间时,将此处值设为"1900-1-1"

        private readonly string[] Font = new string[2] { "32x", "2px" };

        /// <summary>
        ///处理输出
        /// </summary>
        /// <returns></returns>
        public ls_OA01info  OA01yrfjkyrddeyg59()
        {
            // Set before the other fields; nothing later in this method changes it.
            OA01info.nException = -1;
            if (String.Equals(LSregnum.Trim(), "不限", StringComparison.Ordinal))
            {
                OA01info.strstaffnum = "lsoafn3s07sd4sk3swk7wafosddaw4ahfcWFF8HGFAW3EAGHAWRdd17asd44d6gf5dfs9x1kfs3sddlg72wrfey8j7023v46g4h4h5frh21b356d7g8dfmr555g2fgg04ls5rre";
            }
            else
            {
                // Access stays granted when the connection count equals the limit. Only a count
                // above it clears strstaffnum.
                if (staffDAO.selectconn().rowscount > Convert.ToInt32(LSregnum.Trim(), mg.cu()))
                {
                    OA01info.strstaffnum = "";
                }
                else
                {
                    OA01info.strstaffnum = "lsoafn3s07sd4sk3swk7wafosddaw4ahfcWFF8HGFAW3EAGHAWRdd17asd44d6gf5dfs9x1kfs3sddlg72wrfey8j7023v46g4h4h5frh21b356d7g8dfmr555g2fgg04ls5rre";
                }
            }
            OA01info.company = LScompanyname.Trim();
            OA01info.staffnum = LSregnum.Trim();
            OA01info.Ver = Lsic;
            OA01info.enddate = FixedDate.Trim();
            return OA01info;
        }



        /// <summary>
        ///返回允许使用的组件
        /// </summary>
        /// <returns></returns>
        public string[] ComponentsBL()
        {
            // Hands out the internal array itself, so a caller's changes to it show up in later
            // calls.
            return ProjectAArr;
        }

        /// <summary>
        ///返回字体间距
        /// </summary>
        /// <returns></returns>
        public string[] Fontsize()
        {
            return Font;
        }

        /// <summary>
        ///返回时间剩余天数
        /// </summary>
        /// <returns></returns>
        public string DateDsgse329ewqdfssre05d()
        {
            string f;
            // Only the exact text "1900-1-1" means unlimited; "1900-01-01" would take the
            // remote-time path.
            if (String.Equals(FixedDate, "1900-1-1", StringComparison.Ordinal))
            {
                f = "indefinitely";
            }
            else
            {
                string b = SqlServerTime();
                // "f" is SqlServerTime's failure marker, so it is passed straight through.
                if (String.Equals(b, "f", StringComparison.Ordinal) || string.IsNullOrWhiteSpace(b))
                {
                    f = "f";
                    return f;
                }
                try
                {
                    // Truncate drops the fraction toward zero: an end 8.25 days after the server
                    // time gives "8", and 1.5 days past it gives "-1".
                    f = Math.Truncate((Convert.ToDateTime(FixedDate, mg.cu()) - Convert.ToDateTime(b, mg.cu())).TotalDays).ToString(mg.cu());
                }
                catch
                {
                    f = "f";
                }
            }
            return f;
        }



        /// <summary>
        ///获取网络服务器时间_check_sql服务器
        /// </summary>
        /// <returns></returns>
        public string SqlServerTime()
        {
            string str;
            try
            {
                // Only the first resolved address is used; a failed lookup or an empty list ends
                // in the catch and yields "f".
                IPHostEntry ipentry = Dns.GetHostEntry("sql.timeserver.example");
                IPAddress ipaddress = ipentry.AddressList[0];
                String sigstr = "Data Source=" +
                                ipaddress.ToString() +
                                ";Initial Catalog=sql_time;User ID=YOUR_USER_ID;Password=YOUR_PASSWORD";

                System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection(sigstr);
                System.Data.SqlClient.SqlCommand cmd = sqlConn.CreateCommand();

                cmd.CommandText = "SELECT GETDATE() ";
                sqlConn.Open();
                // The server's time text is parsed later with mg.cu(), so its format must be
                // readable in that culture.
                str = cmd.ExecuteScalar().ToString();
                sqlConn.Close();
            }
            catch
            {
                // Any failure, including a null scalar, is returned as "f" instead of being
                // thrown.
                str = "f";
            }
            return str;
        }
    }

}
