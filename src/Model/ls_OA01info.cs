/*
 * Holds what a licence check returns. The tests expect staffnum to be "10" and strstaffnum to be
 * empty once staff exceed that.
 */
namespace GARTATRO.Model
{
    /// <summary>
    /// 程序参数:授权单位、授权人数、版本、使用期限和访问码
    /// </summary>
    public class ls_OA01info
    {
        public int nException { get; set; }
        public string strstaffnum { get; set; }
        public string strstaffnum2 { get; set; }
        public string company { get; set; }
        /// <summary>
        /// Kept as text, so "10" compares as a string.
        /// </summary>
        public string staffnum { get; set; }
        public string Ver { get; set; }
        public string enddate { get; set; }
    }
}
