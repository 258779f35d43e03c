/*
 * Extension helpers for DateTime. One formats a date as its nines' complement so that later dates
 * give smaller strings. Another maps a date to its April-start year. Two others format dates with
 * the Japanese culture.
 */
using System;
using System.Globalization;

namespace GarviDor.Core.Utils
{
    public static class DateTimeExtension
    {
        public static string To9ComplementString(
            this DateTime date,
            DateTimeComplementFormats format)
        {
            var strFormat = format.ToString();

            // The string of nines is as long as the format. For a format named yyyyMMdd,
            // 2020-01-31 gives 20200131, then 99999999 − 20200131 = 79799868, padded to 8 digits.
            // An ascending string sort then lists newer dates first.
            var allNine = long.Parse(string.Empty.PadLeft(strFormat.Length, '9'));
            var targetDate = long.Parse(date.ToString(strFormat));
            return (allNine - targetDate).ToString().PadLeft(strFormat.Length, '0');
        }

        public static int GetIdentifiedYear(this DateTime date)
        {
            int year;
            // The year starts in April: 2021-03-31 gives 2020, and 2021-04-01 gives 2021.
            if (date.Month >= 4)
            {
                year = date.Year;
            }
            else
            {
                year = date.Year - 1;
            }
            return year;
        }

        public static string ToStringJP(this DateTime time, string foramt)
        {
            // The format runs under ja-JP, so culture-dependent parts such as day and era names
            // come out in Japanese whatever the device culture is.
            return time.ToString(foramt, new CultureInfo("ja-JP"));
        }

        public static string ToStringJP(this DateTime time)
        {
            return time.ToString(new CultureInfo("ja-JP"));
        }
    }
}
