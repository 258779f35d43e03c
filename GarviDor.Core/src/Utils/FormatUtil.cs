/*
 * Builds the Japanese message strings shown to users: vaccine reminders, dates with the weekday,
 * countdown and elapsed-day counters, and the tail of a pregnancy status line. The reminder
 * wording depends on a settings flag read through SettingsManager.
 */
using System;

namespace GarviDor.Core.Utils
{
    public class FormatUtil
    {
        public static string SuitableSchduleMessage(int count, string name)
        {
            string message;
            // When this flag is on, the name argument is ignored and the message has no subject.
            if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
            {
                message = string.Format("一週間以内に接種をおすすめするワクチンが{0}つあります。", count);
            }
            else
            {
                message = string.Format("{0}に一週間以内に接種をおすすめするワクチンが{1}つあります。", name, count);
            }
            return message;
        }

        public static string DateToJapaneseWeek(DateTime date)
        {
            // For example, 2021-04-05, a Monday, gives "2021年04月05日(月)".
            return string.Format("{0}({1})", date.ToString("yyyy年MM月dd日"), DisplayManager.DayOfWeekInJapanese(date.DayOfWeek));
        }

        public static string FetusDaysAway(int days)
        {
            return string.Format("出産予定日まであと{0}日", days.ToString());
        }

        public static string ChildTotalDays(int days)
        {
            return string.Format("生まれてから{0}日", days.ToString());
        }

        public static string PregnancyStatusLastPart(decimal months)
        {
            // decimal.ToString keeps the value's scale, so 2.50m prints as "2.50".
            return string.Format("週（{0}ヶ月目）", months.ToString());
        }
    }
}
