/*
 * Builds a license-style info record and counts days left before a fixed end date.
 * OA01yrfjkyrddeyg59 compares the row count from staffDAO.selectconn() against the seat limit in
 * LSregnum, sets a marker string when the count is within the limit, and copies the name, limit,
 * version and end date into one shared ls_OA01info. date_dsgse329ewqdfssre05d measures days to
 * strfixeddate against the clock of a remote SQL Server, read through sqlserverTime, and uses "f"
 * for any failure.
 */
using System;

namespace GARTATRO.BLL
{
    public class LS_OA01_2
    {
        /// <summary>
        /// One instance is reused, so every call returns and mutates the same object.
        /// </summary>
        GARTATRO.Model.ls_OA01info OA01info = new Model.ls_OA01info();

        DAL_SQL.ls_staffDAO staffDAO = new DAL_SQL.ls_staffDAO();
        Model.mg mg = new Model.mg();

        string LScompanyname = "江苏省XXXX机构";

        /// <summary>
        /// Holds either an integer parsed with mg.cu() or the literal "不限", which skips the count
        /// check.
        /// </summary>
        string LSregnum = "10";//授权人数
        string lsic = "ic";//版本
        //需要构件
        string[] projectA_Arr = new string[] { "pub", "sb" };
        string[] strFont = new string[] { "32x", "2px" };


        string strfixeddate = "";//使用期限


        //检访问
        public GARTATRO.Model.ls_OA01info OA01yrfjkyrddeyg59()
        {
            OA01info.nException = -1;
            if (string.Equals(LSregnum.Trim(), "不限", StringComparison.Ordinal))
            {
                OA01info.strstaffnum = "lsoafn3s07sd4sk3swk7wafosddaw4ahfcWFF8HGFAW3EAGHAWRdd17asd44d6gf5dfs9x1kfs3sddlg72wrfey8j7023v46g4h4h5frh21b356d7g8dfmr555g2fgg04ls5rre";
            }
            else
            {
                // Limit 10 with 11 rows clears the marker, while 10 rows keep it; a non-numeric
                // limit makes Convert.ToInt32 throw out of this method.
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
            OA01info.Ver = lsic;
            OA01info.enddate = strfixeddate.Trim();
            return OA01info;
        }

        /// <summary>
        /// Hands back the array itself, so a caller's changes persist here.
        /// </summary>
        public string[] componentsBL()
        {
            return projectA_Arr;
        }

        public string[] strFontsize()
        {
            return strFont;
        }

        //计算使用期限
        public string date_dsgse329ewqdfssre05d()
        {
            string days;
            // Exact ordinal match, so "1900-01-01" does not count as no end date.
            if (string.Equals(strfixeddate, "1900-1-1", StringComparison.Ordinal))
            {
                days = "indefinitely";
            }
            else
            {
                string dt = sqlserverTime();
                if (string.Equals(dt, "f", StringComparison.Ordinal) || string.IsNullOrWhiteSpace(dt))
                {
                    days = "f";
                }
                else
                {
                    try
                    {
                        // Truncation goes toward zero: 2.5 days left gives "2", and 1.5 days past
                        // gives "-1".
                        days = Math.Truncate((Convert.ToDateTime(strfixeddate, mg.cu()) - Convert.ToDateTime(dt, mg.cu())).TotalDays).ToString(mg.cu());
                    }
                    catch
                    {
                        days = "f";
                    }
                }
            }
            
            return days;
        }


        public string sqlserverTime()
        {
            string strDatetime = "f";
            try
            {
                // Only the first resolved address is used; DNS, connection or null-result errors
                // all fall into the catch.
                System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry("timedb.example");
                System.Net.IPAddress ipAddress = ipHostEntry.AddressList[0];

                string connectionString = "Data Source=" + ipAddress.ToString() + ";Initial Catalog=sql_time;User ID=<db-user>;Password=<db-password>";
                System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(connectionString);
                System.Data.SqlClient.SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT GETDATE() ";
                conn.Open();
                // The DateTime is turned to text with the thread's current culture.
                strDatetime = cmd.ExecuteScalar().ToString();
                conn.Close();
            }
            catch
            {
                strDatetime = "f";
            }
            return strDatetime;
        }

    }
}
