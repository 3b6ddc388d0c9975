/*
 * Formats the current local date and time as strings in fixed patterns, and parses date strings
 * into DateTime values.
 */
using System;


namespace ToolsCommon.escort.util
{
    public class DateUtil
    {

        /// <summary>
        /// 获取当前日期
        /// </summary>
        /// <returns>当前日期格式yyyy-MM-dd HH:mm:ss</returns>

        public static string getNowDateTime()
        {
            var dtNow = DateTime.Now; //等同于C#的DateTime

            // DateTime.Now is already local time, so ToLocalTime leaves the value unchanged.
            dtNow = dtNow.ToLocalTime();
            // HH is the 24-hour clock, so 2:05 PM is written as 14:05:00.
            return dtNow.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static DateTime nowDateTime()
        {
            return DateTime.Now.ToLocalTime();
        }


        /// <summary>
        /// 获取当前日期格式
        /// </summary>
        /// <returns>当前日期格式yyyyMMddHHmmss</returns>
        public static string getNowDateShortTime()
        {
            var dtNow = DateTime.Now; //等同于C#的DateTime
            dtNow = dtNow.ToLocalTime();
            // Digits only: four for the year, then two each for month, day, hour, minute and
            // second.
            return dtNow.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// 获取当前日期
        /// </summary>
        /// <returns>当前日期格式yyyy-MM-dd</returns>
        public static string getNowDate()
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 获取当前日期
        /// </summary>
        /// <returns>当前日期格式yyyyMMdd</returns>
        public static string getNowShortDate()
        {
            return DateTime.Now.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Parsing follows the current culture's date formats, and a string that cannot be parsed
        /// throws FormatException.
        /// </summary>
        public static DateTime convertDate(string time)
        {
            return Convert.ToDateTime(time);
        }
    }
}
