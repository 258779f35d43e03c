/*
 * Schedule service contract covering several areas: local notification parameters built from push
 * settings, daily and LG schedule groupings for the calendar and its top strip, the notification
 * list with read state and unread count, health-care nurse data, a book-sharing server URL, and
 * schedule memos. Dates arrive as DateTime in some methods and as strings in others, so callers
 * must match each parameter's type.
 */
using System;
using System.Collections.Generic;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.ViewModels;
using GarviDor.Core.Views;


namespace GarviDor.Core.Services
{
    public interface IScheduleService
    {
        /// <summary>
        /// Turns a PushSettingParam into LocalNotificationParam entries, which is the list
        /// INotificationUtil.RegistAllLocalNotification takes.
        /// </summary>
        List<LocalNotificationParam> GetNotificationParamList(PushSettingParam pushSettingParam);

        List<LGDailyScheduleGroup> GetLGDailyScheduleGroup(DateTime date);

        /// <summary>
        /// 自治体向けスケジュール情報をDBから選別
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        List<Schedule> FindLGSchedulesByDate(string date);

        /// <summary>
        /// カレンダー上部帯で使用する
        /// </summary>
        /// <returns></returns>
        List<string> FindLGScheduleDateList();

        /// <summary>
        /// カレンダー上部の帯で表示するスケジュールの名前を返す
        /// </summary>
        /// <param name="currentDate">基準日時。IndexMonthで指定した月のこの日を元に月末を取得する。固定値です。</param>
        /// <param name="index">0からonthDaysの配列の長さまで選択する</param>
        string GetLGScheduleDay(DateTime currentDate, int index);

        /// <summary>
        /// お知らせ一覧を取得
        /// </summary>
        /// <returns></returns>
        List<NotificationGroup> GetNotificationList();

        /// <summary>
        /// お知らせ一覧の既読
        /// </summary>
        /// <param name="content"></param>
        void SetReadStatu(List<NotificationContent> content);
        /// <summary>
        /// Unread notification count; SetReadStatu is the member that marks notifications as read.
        /// </summary>
        int GetNotReadCount();

        HealthCareNurse FindHealthCareNurseData();

        /// <summary>
        /// One call covers both inserting and updating the HealthCareNurse record.
        /// </summary>
        void InsertOrUpdateHealthCareNurseData(HealthCareNurse data);

        /// <summary>
        /// SEVERBOOKURLをずっと表示するか
        /// </summary>
        /// <returns></returns>
        string ShouldLoadSeverBookSharing();

        void DeleteSeverUrl();

        /// <summary>
        /// All three arguments are strings, in the order schedule ID, memo text, schedule date.
        /// </summary>
        void SaveMemo(string scheduleId, string memo, string scheduleDate);
    }
}
