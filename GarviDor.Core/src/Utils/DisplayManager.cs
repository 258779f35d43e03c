/*
 * Maps codes to fixed Japanese display text: weekdays to single characters, and schedule-kind
 * codes to labels. An unknown schedule code yields a marker string, so bad data shows on screen
 * rather than as blank text.
 */
using System;

namespace GarviDor.Core.Utils
{
    /// <summary>
    /// 表示用文字列を管理するクラス
    /// </summary>
    public class DisplayManager
    {
        /// <summary>
        /// The text InoculationType returns for any code it does not recognize.
        /// </summary>
        private const string abnormalResponse = "判別不能！！！！！";

        /// <summary>
        /// 曜日表記
        /// </summary>
        /// <param name="dayOfWeek"></param>
        /// <returns></returns>
        public static string DayOfWeekInJapanese(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    return "月";
                case DayOfWeek.Tuesday:
                    return "火";
                case DayOfWeek.Wednesday:
                    return "水";
                case DayOfWeek.Thursday:
                    return "木";
                case DayOfWeek.Friday:
                    return "金";
                case DayOfWeek.Saturday:
                    return "土";
                case DayOfWeek.Sunday:
                    return "日";
                // Defined DayOfWeek values never reach this branch. Only an out-of-range integer
                // cast to DayOfWeek does, and it gets an empty string.
                default:
                    return "";
            }
        }

        /// <summary>
        /// スケジュールの定恨区分表記 
        /// </summary>
        /// <param name="value">Schedule.ScheduleKind</param>
        /// <returns></returns>
        public static string InoculationType(int value)
        {
            switch (value)
            {
                case 1:
                    return "定期";
                case 2:
                    return "任意";
                // Code 9 gives empty text, unlike unrecognized codes, which get the marker string.
                case 9:// 共通
                    return string.Empty;
                default:
                    return abnormalResponse;
            }
        }
    }
}
