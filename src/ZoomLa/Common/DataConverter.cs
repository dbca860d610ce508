/*
 * Lenient conversions from strings that never throw: a failed parse, null included, gives 0 for
 * integers and the current local time for dates.
 */
using System;

namespace ZoomLa.Common
{
    public static class DataConverter
    {
        /// <summary>转为整数，无法转换时为 0</summary>
        public static int CLng(string input)
        {
            int result;
            return int.TryParse(input, out result) ? result : 0;
        }

        /// <summary>转为日期，无法转换时为当前时间</summary>
        public static DateTime CDate(string input)
        {
            DateTime result;
            return DateTime.TryParse(input, out result) ? result : DateTime.Now;
        }
    }
}
