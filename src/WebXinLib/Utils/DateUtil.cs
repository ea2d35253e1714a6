using System;

namespace WebXinLib.Utils
{
    public static class DateUtil
    {
        /// <summary>
        /// 15 位数字，用作中奖 SN
        /// </summary>
        public static string GetDateNumString()
        {
            // yy MM dd HH mm ss fff makes 2×6 + 3 = 15 digits in local time. Two draws in the same
            // millisecond get the same SN.
            return DateTime.Now.ToString("yyMMddHHmmssfff");
        }

        /// <summary>
        /// 按日期的文件夹名
        /// </summary>
        public static string GetShortDateString()
        {
            return DateTime.Now.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 按时间的文件名
        /// </summary>
        public static string GetTimeNumString()
        {
            // Nine digits (HHmmssfff). Repeats every day, so it is only unique within a dated
            // folder.
            return DateTime.Now.ToString("HHmmssfff");
        }
    }
}
