/*
 * Returns the current thread's culture, so formats follow the running machine's settings.
 */
using System.Globalization;

namespace GARTATRO.Model
{
    public class mg
    {
        /// <summary>
        /// 读写数字和日期所用的区域:服务器时间以它写出,也以它读回
        /// </summary>
        public CultureInfo cu()
        {
            return CultureInfo.CurrentCulture;
        }
    }
}
