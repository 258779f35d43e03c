/*
 * Builds a JSON-like event list for a calendar from the schedules that ScheduleDao returns. Each
 * entry covers one date, and its title holds one single-character mark per schedule on that date.
 * Schedules merge only while consecutive rows share a date, so the DAO's order decides the
 * grouping.
 */
using System;
using System.Collections.Generic;

using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.Views;
using SQLite;
using MvvmCross.Platform;

namespace GarviDor.Core.Models.Logic
{
    /// <summary>
    /// 予定取得、CalendarGraphDataに変換する。
    /// </summary>
    public class ScheduleLogic
    {
        private SQLiteConnection _connection;

        public ScheduleLogic(SQLiteConnection connection) {
            _connection = connection;
        }

        /// <summary>
        /// GraphData取得をする。
        /// スケジュールから、予定があるメッセージを作り、返却
        /// </summary>
        /// <returns>CalendarGraphData</returns>
        public CalendarGraphData ConvertCalendarGraphData()
        {
            CalendarGraphData resultData = new CalendarGraphData();
            ScheduleDao scheduleDao = new ScheduleDao(_connection);

            List<Schedule> result = scheduleDao.FindAllLGCalendarSchedules();

            string eventList = string.Empty;

            // No schedules yields the empty list [].
            if (result == null || result.Count == 0)
            {
                eventList = "[" + eventList +"]";
                resultData.EventList = eventList;
                return resultData;
            }

            string tmpMsg = string.Empty;
            string oldDate = result[0].ScheduleDate;
            foreach (Schedule item in result)
            {
                // A new date flushes the marks gathered for the previous date as one entry, with a
                // trailing comma for the next entry.
                if (!item.ScheduleDate.Equals(oldDate))
                {
                    eventList = eventList + "{title: \""+tmpMsg +"\",";
                    eventList = eventList + "start: \"" + oldDate + "\"},";
                    tmpMsg = "";
                    oldDate = item.ScheduleDate;
                }
                string type = "";
                // Category 0 is marked only for subcategories 1 and 2. Other subcategories, and
                // categories such as 3, add nothing, so a date can end up with an empty title.
                if (item.Category == 0)
                {
                    switch (item.SubCategory)
                    {
                        case 1:
                        case 2:
                            type = "予";
                            break;
                    }
                }else if(item.Category == 1) {
                    type = "イ";
                }else if(item.Category == 2) {
                    type = "診";
                }else if(item.Category == 4) {
                    type = "妊";
                }else if(item.Category == 5) {
                    type = "メ";
                }

                tmpMsg = tmpMsg + type;
            }

            // Flushes the last date without a trailing comma. For example, two rows on one date
            // with categories 1 and 2, then one row with category 5 on a later date, give two
            // entries titled イ診 and メ.
            eventList = eventList + "{title: \"" + tmpMsg + "\",";
            eventList = eventList + "start: \"" + oldDate + "\"}";
            eventList = "[" + eventList + "]";
            //schedule登録時に日付のフォーマットがバラけていたので外部参照日付出力対応。とりあえず、ここで変換してしまえば動く。
            resultData.EventList = eventList.Replace("/", "-");
            return resultData;
        }
    }
}
