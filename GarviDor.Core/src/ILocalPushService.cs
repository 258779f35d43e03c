using System;
using System.Collections.Generic;
using GarviDor.Core.Enums;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Views;

namespace GarviDor.Core
{
    /// <summary>
    /// Decides which schedules get reminders and builds the reminder text; the string methods fill
    /// values from a LocalNotificationParam into a notification template.
    /// </summary>
    public interface ILocalPushService
    {
        /// <summary>
        /// 予定が通知対象かどうかの判断
        /// </summary>
        /// <param name="schedule">スケジュール</param>
        /// <param name="settingParam">通知設定ViewParam</param>
        /// <returns></returns>
        bool IsScheduleShouldBeReminded(Schedule schedule, PushSettingParam settingParam);

        /// <summary>
        /// 予防接種記録入力プロモーション通知の対象リストを作成
        /// </summary>
        /// <returns>The single vaccine event notification list.</returns>
        /// <param name="pushSettingParam">Push setting parameter.</param>
        IEnumerable<LGVaccineRecord> GetVaccinationRecordPromotionNotificationList(PushSettingParam pushSettingParam);
        /// <summary>
        /// カテゴリーでローカル通知時間を算出
        /// </summary>
        /// <returns>The remind time.</returns>
        /// <param name="scheduleTime">Schedule time.</param>
        /// <param name="category">Category.</param>
        DateTime CalculateRemindTimeByNotificationCategory(DateTime scheduleTime, NotificationCategoryEnum category);
        /// <summary>
        /// 妊婦健診通知文言から代入した値を返す
        /// </summary>
        /// <returns>The pregnant calendar notification string.</returns>
        /// <param name="notification">Notification.</param>
        string GetNotificationMaternityHealthExaminationString(LocalNotificationParam notification);
        /// <summary>
        /// cms乳幼児健診の通知文言から作成
        /// </summary>
        /// <returns>The notification from C.</returns>
        /// <param name="notification">Notification.</param>
        string GetNotificationCMSInfantMedicalExaminationString(LocalNotificationParam notification);
        /// <summary>
        /// 乳幼児健診通知文言から代入した値を返す
        /// </summary>
        /// <returns>The remind calendar infant medical examination string.</returns>
        /// <param name="notification">Notification.</param>
        string GetRemindNormalInfantMedicalExaminationString(LocalNotificationParam notification, bool isVaccineLocalPushEnabled);
        /// <summary>
        /// リマインド通知文言からイベントの値を代入する
        /// </summary>
        /// <returns>The calendar remind event string.</returns>
        /// <param name="notification">Notification.</param>
        string GetRemindEventString(LocalNotificationParam notification);
        /// <summary>
        /// リマインド通知変数からワクチンの値を代入する
        /// </summary>
        /// <returns>The calendar remind notification string.</returns>
        /// <param name="notification">Notification.</param>
        string GetRemindVaccineString(LocalNotificationParam notification, bool isVaccineLocalPushEnabled);
    }
}
