/*
 * Converts the year, month and day of a DateTime into Chinese numeral text for reports. The year
 * is spelled digit by digit, while months and days are spelled as numbers. Single-digit values go
 * through the character overload of GetUpperString. Values of ten or more go through the int
 * overload, which composes tens and units around the ten character and reuses the character
 * overload for each digit.
 */
using System;

namespace OSTReportManager.PlanningReport
{
    public class DateTimeHelper
    {
        //获取大写年
        public static string GetUpperYear(DateTime dt)
        {
            // Each digit is mapped on its own, so 2024 gives 二零二四 rather than a spoken number.
            string y = Convert.ToString(dt.Year);
            string upperY = "";
            foreach (char ch in y)
            {
                upperY += GetUpperString(ch);
            }
            return upperY;
        }
        //获取大写月
        public static string GetUpperMonth(DateTime dt)
        {
            int m = dt.Month;
            // Single digits must use the character mapping, because the int overload returns an
            // empty string for values below ten.
            bool singledigit = m < 10;
            string strM = Convert.ToString(m);
            string upperM = "";
            if (singledigit)
            {
                foreach (char ch in strM)
                {
                    upperM += GetUpperString(ch);
                }
                return upperM;
            }

            // For example 12 misses the 10, 20 and 30 cases, takes the under-twenty branch and
            // becomes 十二.
            return GetUpperString(m);
        }
        //获取大写日
        public static string GetUpperDay(DateTime dt)
        {
            int d = dt.Day;
            bool singledigit = d < 10;
            string strD = Convert.ToString(d);
            string upperD = "";
            if (singledigit)
            {
                foreach (char ch in strD)
                {
                    upperD += GetUpperString(ch);
                }
                return upperD;
            }

            // Days 10, 20 and 30 map directly; 25 becomes 二十五 and 31 becomes 三十一.
            return GetUpperString(d);
        }

        /// <summary>
        /// Only the characters 0 to 9 are mapped; any other character yields an empty string.
        /// </summary>
        private static string GetUpperString(char c)
        {
            string upper = "";
            switch (c)
            {

                case '0':
                    upper = "零";
                    break;
                case '1':
                    upper = "一";
                    break;
                case '2':
                    upper = "二";
                    break;
                case '3':
                    upper = "三";
                    break;
                case '4':
                    upper = "四";
                    break;
                case '5':
                    upper = "五";
                    break;
                case '6':
                    upper = "六";
                    break;
                case '7':
                    upper = "七";
                    break;
                case '8':
                    upper = "八";
                    break;
                case '9':
                    upper = "九";
                    break;

            }
            return upper;
        }
        private static string GetUpperString(int num)
        {
            string upper = "";
            // Values below ten return empty, so callers must route single digits through the
            // character overload.
            if (num < 10)
            {
                return upper;
            }
            switch (num)
            {
                case 10:
                    return "十";
                case 20:
                    return "二十";
                case 30:
                    return "三十";
                default:
                    string s = Convert.ToString(num);
                    // Teens drop the leading one: 15 gives 十五, not 一十五.
                    if (num < 20)
                    {
                        return "十" + GetUpperString(s[1]);
                    }
                    // Assumes exactly two digits, with s[0] as the tens digit and s[1] as the
                    // units digit; for example 31 gives 三 + 十 + 一.
                    return GetUpperString(s[0]) + "十" + GetUpperString(s[1]);


            }
        }
    }
}
