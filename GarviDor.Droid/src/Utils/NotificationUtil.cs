/*
 * Schedules local notifications as AlarmManager broadcasts to LocalPushClickReceiver, and keeps
 * this device's Azure Notification Hubs registration in step with the signed-in user. The stored
 * user ID serves as the hub tag: RegisterRemoteNotification replaces the device's registrations
 * when the tag differs from the recorded one, and CancelRemoteNotification removes them once the
 * user ID is gone. Both record the outcome through SetRegisteredTag so the next check compares
 * against it. Hub calls run on background tasks and only log failures. Push settings are read
 * through the current top activity, while scheduling and registration use the constructor's
 * context.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using GarviDor.Core;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.Views;
using Java.Util;
using Microsoft.AppCenter.Crashes;
using MvvmCross;
using MvvmCross.Platforms.Android;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using WindowsAzure.Messaging;
using Activity = Android.App.Activity;

namespace GarviDor.Droid.Utils
{
    public class NotificationUtil : BaseNotificationUtil, INotificationUtil
    {
        /// <summary>
        /// GSFがサポートされていないか、認証されていない場合のメッセージ
        /// </summary>
        public static readonly string GSF_NOTAVAILABLE_MESSAGE = "お使いの端末はプッシュ通知を受け取ることができません";

        public static readonly string IntentKeyNotificationLinkUrl = "LinkUrl";
        public static readonly string IntentKeyPushType = "PushType";
        public static readonly string IntentKeyPushItemID = "ItemId";
        public static readonly string IntentKeyPushID = "PushID";

        public const string TAG = "RemotePushNotification";
        public static readonly string NotificationChannelId = "1001";
        /// <summary>
        /// Used for alarms, notifications, the hub and stored registration data, whichever activity
        /// is on top.
        /// </summary>
        private readonly Context _context;

        protected Activity Activity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity as Activity;

        public NotificationUtil(Context context)
        {
            _context = context;
        }


        /// <summary>
        /// ローカル通知を登録する
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="param">ローカル通知パラメータ</param>
        protected override void RegistLocalNotification(int id, LocalNotificationParam param)
        {
            // The stored date string is parsed and turned into milliseconds since the Unix epoch
            // in UTC, the clock RTC alarms use.
            DateTimeOffset date = (DateTimeOffset)DateUtil.DateFromYyyyMMddHHmmString(param.NotificateDatetime);
            long when = (long)DateUtil.JSMillisecondsFromDate(date.UtcDateTime);

            var notificationIntent = new Intent(_context, typeof(LocalPushClickReceiver));
            notificationIntent.PutExtra(BaseNotificationUtil.ContentKey, param.Content);
            notificationIntent.PutExtra(BaseNotificationUtil.IDKey, id);
            notificationIntent.PutExtra(BaseNotificationUtil.CategoryKey, param.Category);
            notificationIntent.PutExtra(BaseNotificationUtil.DateKey, param.OccursDatetime);
            notificationIntent.PutExtra(BaseNotificationUtil.ChildIDKey, param.ChildId);
            notificationIntent.PutExtra(BaseNotificationUtil.ScheduleTypeKey, param.ScheduleType);
            notificationIntent.PutExtra(BaseNotificationUtil.VaccineRecordPromotionKey, param.IsVaccinationRecordPromotion);
            notificationIntent.PutExtra(IntentKeyNotificationLinkUrl, GetMyPlanLinkURL(param));

            var alarmManager = _context.GetSystemService(Context.AlarmService).JavaCast<AlarmManager>();
            // The request code is the notification id; with UpdateCurrent, registering an id again
            // reuses its PendingIntent with the new extras, and Set replaces the earlier alarm for
            // it.
            var pendingIntent = PendingIntent.GetBroadcast(_context, id, notificationIntent, PendingIntentFlags.UpdateCurrent);

            // RtcWakeup wakes the device at that time; from API 19 on, Set may deliver somewhat
            // late so the system can batch alarms.
            alarmManager.Set(AlarmType.RtcWakeup, when, pendingIntent);
        }

        private string GetMyPlanLinkURL(LocalNotificationParam param)
        {
            string linkUrl = string.Empty;
            // Only category 6 with a non-empty ChildId gets a link, made by appending the child's
            // plan LinkUrl to the portal address; all others get an empty string.
            if (param.Category == 6)
            {
                if(!string.IsNullOrEmpty(param.ChildId))
                {
                    IMyPlanService myPlanService = Mvx.IoCProvider.Resolve<IMyPlanService>();
                    MyPlan myPlan= myPlanService.FindMyPlanByChildId(param.ChildId);
                    linkUrl = "https://www.portal.example/" + myPlan.LinkUrl;
                }
            }
            return linkUrl;
        }

        /// <summary>
        /// ローカル通知を解除する
        /// </summary>
        public void CancelAllLocalNotification()
        {
            var notificationManager = _context.GetSystemService(Context.NotificationService) as NotificationManager;
            // CancelAll removes notifications this app has already posted; the loop then cancels
            // alarms still pending.
            notificationManager.CancelAll();

            var alarmManager = _context.GetSystemService(Context.AlarmService).JavaCast<AlarmManager>();
            // PendingIntent matching compares request code and the intent's target but not its
            // extras, so a bare intent finds each alarm registered with an id from 0 up to
            // _registedNotificationCount minus 1.
            for (int index = 0; index < _registedNotificationCount; index++)
            {
                Intent notifyIntent = new Intent(_context, typeof(LocalPushClickReceiver));
                PendingIntent pendingIntent = PendingIntent.GetBroadcast(_context, index, notifyIntent, PendingIntentFlags.UpdateCurrent);
                alarmManager.Cancel(pendingIntent);
            }

            // The inherited counter restarts at zero so later registrations are counted afresh.
            _registedNotificationCount = 0;
        }

        public void RegisterRemoteNotification()
        {
            string tag = GetNotificationTag();
            string registrationID = SharedPreferenceManager.GetRegistrationID(_context);

            if (ShouldRegister(tag))
            {
                Task task = new Task(() =>
                {
                    Log.Info(TAG, "FCM registration start");
                    var hub = new NotificationHub(SettingsManager.Settings.NotificationHubPath, SettingsManager.Settings.NotificationConnectionString, _context);
                    try
                    {
                        // On failure the task stops before the tag is saved, so ShouldRegister
                        // stays true and the next call retries.
                        hub.UnregisterAll(registrationID);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(TAG, ex.Message);
                        return;
                    }
                    try
                    {
                        DateTimeOffset expires = DateTimeOffset.Now;
                        expires = expires.AddMonths(3);
                        var format = expires.ToString(new CultureInfo("ja-JP"));

                        // The badge expression includes the tag, so user ID "42" gives
                        // "#(badge42)"; the hub fills the $( ) and #( ) expressions from each
                        // send's properties.
                        string templateBodyFCM = "{\"priority\":\"high\",\"data\":{\"message\":\"$(alert)\",\"pushType\":\"#(pushType)\",\"itemID\":\"$(itemID)\",\"badge\":\"#(badge" + tag + ")\",\"PushDeliveryID\":\"$(PushDeliveryID)\"}}";
                        var templateNameFCM = SettingsManager.Settings.PushName;

                        hub.RegisterTemplate(registrationID, templateNameFCM, templateBodyFCM, tag);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(TAG, ex.Message);
                        return;
                    }
                    Log.Info(TAG, "FCM registration succeed");

                    // Saved only after both hub calls succeeded; ShouldRegister then returns false
                    // until the user ID changes.
                    SharedPreferenceManager.SetRegisteredTag(_context, tag);
                });
                task.Start();
            }
        }

        public void CancelRemoteNotification()
        {
            // Checked on the calling thread; the task starts only when the user ID is empty but a
            // tag is still recorded.
            bool shouldUnregister = ShouldUnregister();
            string registrationID = SharedPreferenceManager.GetRegistrationID(_context);

            if (shouldUnregister)
            {
                Task task = new Task(() =>
                {
                    Log.Info(TAG, "FCM unregistration start");
                    var hub = new NotificationHub(SettingsManager.Settings.NotificationHubPath, SettingsManager.Settings.NotificationConnectionString, _context);
                    try
                    {
                        hub.UnregisterAll(registrationID);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(TAG, ex.Message);
                        return;
                    }
                    Log.Info(TAG, "FCM unregistration succeed");
                    // The empty tag makes ShouldUnregister false afterwards, and lets
                    // ShouldRegister return true once a user ID is stored again.
                    SharedPreferenceManager.SetRegisteredTag(_context, "");
                });
                task.Start();
            }
        }

        private string GetNotificationTag()
        {
            string userID = SharedPreferenceManager.GetUserID(_context);
            Android.Util.Log.Info(TAG, "UserID : " + userID);
            return userID;
        }

        //タグが変更されていたらNotification Hubsを登録する
        private bool ShouldRegister(string newTag)
        {
            //プッシュ通知がONか
            bool isPushOn = SharedPreferenceManager.GetPushStatus(_context);

            //既存のUserIDを取り出す
            string existingUserId = SharedPreferenceManager.GetUserID(_context);

            //既存のデバイストークンを取り出す
            string existingRegistrationId = SharedPreferenceManager.GetRegistrationID(_context);

            //既存の登録済みタグを取り出す
            //タグが変更されていたら再度のregister(Notification Hubsへの登録は上書きになる)
            string existingTag = SharedPreferenceManager.GetRegisteredTag(_context);

            // Example: registration ID stored, user ID "42", push on and stored tag "" give true;
            // after a successful registration the stored tag is "42" and this gives false; a new
            // user ID "43" gives true again.
            if ((!string.IsNullOrEmpty(existingRegistrationId) &&
                !string.IsNullOrEmpty(existingUserId)) &&
                isPushOn &&
                !string.IsNullOrEmpty(newTag) &&
                !newTag.Equals(existingTag))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //タグがなくなっていたらNotification Hubsから解除する
        private bool ShouldUnregister()
        {
            //既存のデバイストークンを取り出す
            string existingRegistrationId = SharedPreferenceManager.GetRegistrationID(_context);

            //既存のUserIDを取り出す
            string existingUserId = SharedPreferenceManager.GetUserID(_context);

            //既存の登録済みタグを取り出す
            string existingTag = SharedPreferenceManager.GetRegisteredTag(_context);

            // Example: registration ID stored, user ID empty and stored tag "42" give true; once
            // the tag is cleared this gives false.
            if ((!string.IsNullOrEmpty(existingRegistrationId) &&
                 string.IsNullOrEmpty(existingUserId)) &&
                 !string.IsNullOrEmpty(existingTag))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public PushSettingParam GetLocalNotificationParam()
        {
            // Reads through the current top activity rather than the constructor's context, so an
            // activity must be on top when this is called.
            return new PushSettingParam()
            {
                PushTime = SharedPreferenceManager.GetPushTime(Activity),
                InfantExaminationSwitch = SharedPreferenceManager.GetInfantExaminationPushStatus(Activity),
                PregnancyExaminationSwitch = SharedPreferenceManager.GetPregnancyExaminationPushStatus(Activity),
                VaccineSwitch = SharedPreferenceManager.GetVaccinePushStatus(Activity),
                EventSwitch = SharedPreferenceManager.GetEventPushStatus(Activity),
                CurrentDaySwitch = SharedPreferenceManager.GetCurrentDayPush(Activity),
                YestodaySwitch = SharedPreferenceManager.GetYestodayPush(Activity),
                ThreeDaysBeforeSwitch = SharedPreferenceManager.GetThreeDaysBeforePush(Activity),
                WeekBeforeSwitch = SharedPreferenceManager.GetWeekBeforePush(Activity),
                MonthBeforeSwitch = SharedPreferenceManager.GetMonthBeforePush(Activity),
            };
        }

        public bool GetPushSwitchValue()
        {
            return SharedPreferenceManager.GetPushStatus(Activity);
        }

        public static void CreateNotificationChannel(Context context, bool isLoggedIn)
        {
            // Channels exist only from Android 8.0 (API 26), and none is created before login;
            // calling again with the same ID does not add a second channel.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O || !isLoggedIn)
            {
                return;
            }

            NotificationChannel notificationChannel = new NotificationChannel(NotificationChannelId, SettingsManager.Settings.NotificationTitle, NotificationImportance.Default);

            var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
            notificationManager.CreateNotificationChannel(notificationChannel);
        }
    }
}
