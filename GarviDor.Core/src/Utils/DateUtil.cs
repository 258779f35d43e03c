/*
 * Static date helpers that convert between DateTime and the fixed string forms used in the app.
 * The parsing methods never throw on bad input; they return NullDate instead. The converters built
 * on them hand unparseable text back unchanged. Other helpers compute month age, day spans, the
 * April-start year, an epoch-millisecond value and the date 280 days before an expected birth
 * date. Dashboard timestamps and hyphenated strings are also reduced to slash or digit-only forms.
 */
using System;
using System.Linq;

namespace GarviDor.Core.Utils
{
    public static class DateUtil
    {
        // Date => Strings
        public static string YyyyMMddStringFromDate(DateTime dateTime)
        {
            return dateTime.ToString("yyyyMMdd");
        }

        // Date => Strings
        public static string YyyyMMddHHmmssfffStringFromDate(DateTime dateTime)
        {
            return dateTime.ToString("yyyyMMddHHmmssfff");
        }

        // Date => Strings
        public static string YyyyMMddJapaneseStringFromDate(DateTime dateTime)
        {
            return dateTime.ToString("yyyy年MM月dd日");
        }

        // Date => Strings
        public static string YyyyMMddHHmmStringFromDate(DateTime dateTime)
        {
            return dateTime.ToString("yyyyMMddHHmm");
        }

        // Date => Strings
        public static string YyyyMMddWithSlashStringFromDate(DateTime dateTime)
        {
            return dateTime.ToString("yyyy/MM/dd");
        }

        // Strings => Date
        public static DateTime DateFromYyyyMMddString(string dateString)
        {
            try
            {
                // The parse needs exactly eight digits such as "20200131". A null provider means
                // the current culture.
                return DateTime.ParseExact(dateString, "yyyyMMdd", null);
            }
            catch (FormatException)
            {
                // Bad text raises FormatException. Null raises ArgumentNullException, which the
                // ArgumentException clause catches. Both return NullDate.
                return NullDate;
            }
            catch (ArgumentException)
            {
                return NullDate;
            }
        }

        // スラッシュ付き、接種日のDateTime文字列処理追加
        public static DateTime DateFromYyyyMMddSlashString(string dateString)
        {
            try
            {
                return DateTime.ParseExact(dateString, "yyyy/MM/dd", null);
            }
            catch (FormatException)
            {
                return NullDate;
            }
            catch (ArgumentException)
            {
                return NullDate;
            }
        }

        // Strings => Date
        public static DateTime DateFromYyyyMMddHHmmssfffString(string dateString)
        {
            try
            {
                return DateTime.ParseExact(dateString, "yyyyMMddHHmmssfff", null);
            }
            catch (FormatException)
            {
                return NullDate;
            }
            catch (ArgumentException)
            {
                return NullDate;
            }
        }

        // Strings => Date
        public static DateTime DateFromYyyyMMddHHmmString(string dateString)
        {
            try
            {
                return DateTime.ParseExact(dateString, "yyyyMMddHHmm", null);
            }
            catch (FormatException)
            {
                return NullDate;
            }
            catch (ArgumentException)
            {
                return NullDate;
            }
        }

        // Strings yyyyMMdd => Strings yyyy/MM/dd
        public static string YyyyMMddWithSlashStringFromDateString(string yyyyMMdd)
        {
            var date = DateFromYyyyMMddString(yyyyMMdd);
            // Because failure is detected by equality with NullDate, a valid input of 00010101 is
            // also returned as the raw text.
            if (date == NullDate)
            {
                // 変換に失敗した文字列はそのまま返す (不正なデータは全角左寄せで表示される)
                return yyyyMMdd;
            }

            return date.ToString("yyyy/MM/dd");
        }

        // Strings yyyyMMdd => Strings yyyy年MM月dd日
        public static string YyyyMMddWithJapaneseStringFromDateString(string yyyyMMdd)
        {
            var date = DateFromYyyyMMddString(yyyyMMdd);
            if (date == NullDate)
            {
                // 変換に失敗した文字列はそのまま返す (不正なデータは全角左寄せで表示される)
                return yyyyMMdd;
            }

            return date.ToString("yyyy年MM月dd日");
        }

        // 2 つ日付の差月数を求める
        public static int GetMonthOld(string birthDay, string mesurementDate)
        {
            var monthOld = 0;
            var birthdayDate = DateFromYyyyMMddString(birthDay);
            // An unparseable birthDay becomes NullDate, so a valid measurement date then counts
            // months from year 1. An unparseable measurement date gives 0.
            var mesurementDateDate = DateFromYyyyMMddString(mesurementDate);
            // AddMonths clamps to month end, but each step counts from the birthday. 01/31 becomes
            // 02/29 and then 03/31 in 2020.
            var nextBirthdayDate = birthdayDate.AddMonths(1); // 最初のカウント年月
            // Example: birth 20200131 and measurement 20200315. The first threshold is 02/29,
            // which is passed, so the count becomes 1. The next threshold is 03/31, which is not
            // reached, so the result is 1.
            while (mesurementDateDate >= nextBirthdayDate)
            {
                // 次の誕生月なら
                monthOld++;
                nextBirthdayDate = birthdayDate.AddMonths(monthOld + 1);
            }

            return monthOld;
        }

        /// <summary>
        /// 予定日から最終月経開始時の表記にする
        /// </summary>
        public static DateTime GetLastMenstualPeriod(DateTime expectedBirthday)
        {
            // 280 days is 40 weeks before the expected date.
            return expectedBirthday.AddDays(-280);
        }

        // 日付の差分の日数を算出
        public static int GetTimeSpanInDays(DateTime oldDate, DateTime newDate)
        {
            // Days drops the fractional part and is negative when newDate is earlier. For example,
            // 36 hours apart gives 1.
            return (newDate - oldDate).Days;
        }

        // JS System.currentTimeMillisecond() 相当
        public static double JSMillisecondsFromDate(DateTime date)
        {
            // Subtraction ignores DateTimeKind, so a local or unspecified date is measured as if
            // it were already UTC.
            return date.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }

        /// <summary>
        /// datetimeからどの年度に属する日付か？
        /// </summary>
        /// <returns>return 属する年度</returns>
        /// <param name="date">date.</param>
        public static int GetIdentifiedYear(DateTime date)
        {
            int year;
            // Uses the same April-start rule as the DateTimeExtension version: January to March
            // belong to the previous year.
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

        // ハイフン付き文字列をハイフンなしに変換
        public static string EscapeHyphen(string dateStrWithHyphen)
        {
            char hyphen = '-';
            // The input must be non-null. For example, "2015-10-08" becomes "20151008".
            return dateStrWithHyphen.Replace(hyphen.ToString(), "");
        }

        public static string YyyyMMddWithSlashStringFromDashboardDate(string dateString)
        {
            // ダッシュボードの予約情報日付がこのような形式
            // "Notifies": [
            //  {
            //    "NotifyType": 2,
            //    "Notifys": [
            //      {
            //        "ItemID": "9a830e73-a371-40ba-ac2e-1836ddf0f742",
            //        "Title": "dummy",
            //        "Description": "dummy",
            //        "ImgUrl": "/Notify/02_1.gif",
            //        "LinkUrl": null,
            //        "ValidFrom": "2015-10-08T00:00:00", HERE!
            //        "LGCode": "050024"
            //      },
            if (dateString == null || dateString.Length < 10)
            {
                // Null or text shorter than 10 characters gives an empty string, not null.
                return "";
            }

            // Only the first ten characters are used, so "2015-10-08T00:00:00" becomes
            // "2015/10/08". A date part with no hyphen returns an empty string.
            var datePart = dateString.Substring(0, 10); // 年月日だけ取る
            if (datePart.Contains("-"))
            {
                return datePart.Replace("-", "/");
            }

            return "";
        }

        public static DateTime? DateTimeNullableFromString(string year, string month, string day)
        {
            DateTime dt;
            // Builds a "y/m/d" string and parses it with the current culture. An impossible date
            // such as 2021/2/30, or empty parts, gives null.
            var tryParserd = DateTime.TryParse(String.Format("{0}/{1}/{2}", year, month, day), out dt);

            if (tryParserd)
            {
                return dt;
            }

            return null;
        }

        public static string getDateFromBirthdayWithDays(string birthday, int days)
        {
            string DfString = "yyyy/MM/dd";
            // This ParseExact is not wrapped like the parsers above, so a birthday that is not in
            // yyyy/MM/dd form throws. For example, "2020/01/31" plus 30 days gives "20200301".
            DateTime date = DateTime.ParseExact(birthday, DfString, null);
            date = date.AddDays(days);
            return date.ToString("yyyyMMdd");
        }

        /// <summary>
        /// The default DateTime, equal to DateTime.MinValue. The parsers return it as their failure
        /// marker, and callers compare against it.
        /// </summary>
        public static readonly DateTime NullDate = new DateTime();
    }
}
