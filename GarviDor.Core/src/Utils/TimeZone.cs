using System;

namespace GarviDor.Core.Utils
{
    /// <summary>
    /// タイムゾーン関係のクラス
    /// </summary>
    public static class TimeZone
    {
        /// <summary>
        /// Japan time as a fixed 9-hour offset from UTC.
        /// </summary>
        static TimeZoneInfo TimeZoneTokyo = TimeZoneInfo.CreateCustomTimeZone("JST", TimeSpan.FromHours(9), "JST", "JST");

        /// <summary>
        /// 日本時間をUTCに変換する
        /// </summary>
        /// <param name="date">DateTime?</param>
        public static Nullable<DateTime> FormDataJSTToUTC(this Nullable<DateTime> date)
        {
            // A fixed 9-hour offset, independent of the device zone.
            return date == null ? null : (Nullable<DateTime>)(((DateTime)date).AddHours(-9));
        }

        /// <summary>
        /// 日本時間をUTCに変換する
        /// </summary>
        /// <param name="date"></param>
        public static DateTime FormDataJSTToUTC(this DateTime date)
        {
            return date.AddHours(-9);
        }

        /// <summary>
        /// UTCを日本時間に変換する
        /// </summary>
        /// <param name="date"></param>
        public static Nullable<DateTime> UTCToJST(this  Nullable<DateTime> date)
        {
            // ToUniversalTime treats Unspecified values as local, so the input Kind changes the
            // result.
            return date == null ? null : (Nullable<DateTime>)(TimeZoneInfo.ConvertTime(
                   ((DateTime)date).ToUniversalTime(),
                   TimeZoneTokyo));
        }

        /// <summary>
        /// UTCを日本時間に変換する
        /// </summary>
        /// <param name="date"></param>
        public static DateTime UTCToJST(this  DateTime date)
        {
            return TimeZoneInfo.ConvertTime(
                   date.ToUniversalTime(),
                   TimeZoneTokyo);
        }
    }
}
