/*
 * Returns program parameters (company name, staff limit and two fixed token strings), gating the
 * tokens on whether the staff row count stays within the limit. It also reports the whole days
 * remaining until a configured date, using the clock of a remote SQL Server. Failures in the time
 * lookup or date parsing come back as the string "f" rather than as exceptions.
 */
using GARTATRO.Model;
using GARTATRO.DAL_SQL;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace GARTATRO.BLL
{
    /// <summary>
    /// ls_OA01 的摘要说明。
    /// </summary>
    public class LS_OA01
    {
        ls_informationDAO informationDAO = new ls_informationDAO();
        /// <summary>
        /// A single instance kept for the object's lifetime, so every call to OA01yrfjkyrddeyg59
        /// changes and returns this same object.
        /// </summary>
        ls_OA01info OA01info = new ls_OA01info();

        /// <summary>
        /// 获取程序参数
        /// </summary>
        /// <returns></returns>
 public GARTATRO.Model.ls_OA01info OA01yrfjkyrddeyg59() {
String 	company_1=	"示例单位";
String 	staffno_1=	"10";
	// Reset to -1 on every call, whichever branch runs.
	OA01info.nException = -1;
	// The value 不限 skips the row count check and always sets both token strings.
	if (!(staffno_1.Trim() == "不限")) { 
		ls_staffDAO  staff=new ls_staffDAO  ();
		transitinfo  staffinfo=staff.selectconn() ;  
		// With a limit of "10", a count of 8 sets the tokens while 11 takes the else branch. A
		// limit that is not numeric makes Convert.ToInt32 throw.
		if (staffinfo.rowscount<=Convert.ToInt32(staffno_1.Trim())) { 
		OA01info.strstaffnum = "gz_czj3s0sdsk3swkwafolfhaf7awahfcWFF8HGFAW3E4AWRGAGHIzW23EWWEGEpAGA3dgasgaw7sdg32d55p3sd4vsd6hgh9snfsg3g0se0e3ff3478fg9gbs8dgsa2asd4sgzsg6gkw0r4lza1aqsf3e3e4d6gf5dfs9x1kfs3sddlg2gs2d2v2t3m5sdq4g9s0g1xv2nm5f8erer3hwrfey8j023v46g4hh5f41b356dg8dfmr555g2fgg0ls5rre";
		OA01info.strstaffnum2 = "222222222wrd0vv8vlf73kf92d7frk3eekhf93js82kd9dsj3kss021lfjvmx832mf82nhr47yd5f2e3jd9i3jdkgthsgksgfj36";
		}else{
		// Only strstaffnum is cleared here; strstaffnum2 keeps whatever the shared object held
		// before.
		OA01info.strstaffnum = "";
		}
	}else{
			OA01info.strstaffnum = "gz_czj3s0sdsk3swkwafolfhaf7awahfcWFF8HGFAW3E4AWRGAGHIzW23EWWEGEpAGA3dgasgaw7sdg32d55p3sd4vsd6hgh9snfsg3g0se0e3ff3478fg9gbs8dgsa2asd4sgzsg6gkw0r4lza1aqsf3e3e4d6gf5dfs9x1kfs3sddlg2gs2d2v2t3m5sdq4g9s0g1xv2nm5f8erer3hwrfey8j023v46g4hh5f41b356dg8dfmr555g2fgg0ls5rre";
			OA01info.strstaffnum2 = "222222222wrd0vv8vlf73kf92d7frk3eekhf93js82kd9dsj3kss021lfjvmx832mf82nhr47yd5f2e3jd9i3jdkgthsgksgfj36";
	}
	OA01info.company = company_1.Trim();
	OA01info.staffnum = staffno_1.Trim();
	return OA01info ;
	}
  
		      
            
		
        /// <summary>
        /// Builds a new two-element array on each call.
        /// </summary>
        public string[] componentsBL()
        {
            string[] BL=new string [2];
			BL[0]="pub";
			BL[1]="gz";
			 return BL;
			 
        }


        public string date_dsgse329ewqdfssre05d()
        {
		string DS1_DATE="1900-1-1";
		string graceful2="f";
         // "1900-1-1" marks a date with no expiry, so the server is never contacted.
         if (DS1_DATE=="1900-1-1")
         { 
            graceful2="indefinitely";
        }else{
            string  serverTime_c7t0rq=sqlserverTime();
            if ((serverTime_c7t0rq=="f")||(serverTime_c7t0rq==""))
            { 
                graceful2="f";
                return graceful2;
            }
         
            try
            {
                TimeSpan _datetimespan=Convert.ToDateTime(DS1_DATE)-Convert.ToDateTime(serverTime_c7t0rq);
                // A span of 10.7 days gives "10"; Truncate goes toward zero, so -2.5 gives "-2".
                graceful2=Math.Truncate(_datetimespan.TotalDays).ToString();

            }
            catch
            {
                graceful2="f";
            }
         }
            return graceful2;
        }

        /// <summary>
        /// Resolves the host, connects to its first address and returns GETDATE() as text. Any
        /// exception, including an empty address list, yields "f".
        /// </summary>
        public string sqlserverTime()
        {
			 string sqlserverTime="f";
				try
                {
                    System.Net.IPHostEntry ipE=Dns.GetHostEntry ("sql.timeservice.example");
                    System.Net.IPAddress IpA=ipE.AddressList[0];

                    string sConnectionString

                    ="Data Source="+IpA.ToString()+";Initial Catalog=sql_time;User ID=YOUR_DB_USER;Password=YOUR_DB_PASSWORD";

                System. Data.SqlClient.SqlConnection objConnection =new System. Data.SqlClient.SqlConnection(sConnectionString);
		System. Data.SqlClient.SqlCommand objCommand = objConnection.CreateCommand();
		objCommand.CommandText = "SELECT GETDATE() ";
		objConnection.Open();
		// The value is formatted with the current culture and parsed back by Convert.ToDateTime in
		// date_dsgse329ewqdfssre05d.
		sqlserverTime = objCommand.ExecuteScalar().ToString();
		
				objConnection.Close();
                       
                       
                }
                catch
                {
					sqlserverTime="f";
                }
				

			return sqlserverTime;
			
 		
		 }
       

        }
    }
