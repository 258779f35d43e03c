/*
 * Platform notification contract: local notifications are registered from a list and cancelled all
 * at once, and remote notifications have their own register and cancel calls.
 */
using System.Collections.Generic;
using GarviDor.Core.Views;


namespace GarviDor.Core.Utils
{
    /// <summary>
    /// 予防接種のレコードをもとにローカル通知を登録/キャンセルする
    /// </summary>
    public interface INotificationUtil
    {
        /// <summary>
        /// ローカル通知を登録
        /// </summary>
        /// <param name="list">登録する予防接種のデータリスト</param>
        void RegistAllLocalNotification(List<LocalNotificationParam> list);

        /// <summary>
        /// ローカル通知をキャンセル
        /// </summary>
        void CancelAllLocalNotification();

        void RegisterRemoteNotification();

        void CancelRemoteNotification();


        bool GetPushSwitchValue();

        /// <summary>
        /// Supplies the PushSettingParam that IScheduleService.GetNotificationParamList turns into
        /// the list registered here.
        /// </summary>
        PushSettingParam GetLocalNotificationParam();
    }
}
