/*
 * Receives scheduled local alarm broadcasts and turns them into system notifications. Tapping a
 * notification opens a screen chosen by the alarm's category. OnReceive reads the content, date,
 * child, link and category extras and picks one of four intent builders. It wraps the resulting
 * intent in a PendingIntent keyed by the notification ID and posts the notification under that
 * same ID. Memo alarms, and alarms missing a value their branch needs, return early without
 * posting anything.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using GarviDor.Core;
using GarviDor.Core.Enums;
using GarviDor.Core.Utils;
using GarviDor.Droid.Utils;
using GarviDor.Droid.Views;
using MvvmCross;

namespace GarviDor.Droid
{
    [BroadcastReceiver]
    public class LocalPushClickReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Opens the app's launch activity and passes the category along, so the launched app can
        /// tell which kind of alarm opened it.
        /// </summary>
        Intent CreateLaunchIntent(Context context, int scheduleCategory)
        {
            var intent = context.PackageManager.GetLaunchIntentForPackage(context.PackageName);
            intent.SetPackage(null);
            intent.PutExtra(BaseNotificationUtil.CategoryKey, scheduleCategory);
            return intent;
        }

        /// <summary>
        /// Targets MainView for the given child, with the calendar-return flag set to false.
        /// </summary>
        Intent CreateVaccinationViewIntent(Context context, string childId)
        {
            var intent = new Intent();
            intent.SetClass(context, typeof(MainView));
            intent.PutExtra("garvidor.droid.views.MainView.CurrentChildId", childId);
            intent.PutExtra("garvidor.droid.views.MainView.ShouldGoBackToCalendar", false);
            return intent;
        }

        /// <summary>
        /// Re-encodes the date with the slash-separated formatter under the same date key used on
        /// the incoming intent. The daily schedule view therefore receives a day string rather than
        /// the alarm's minute-level text.
        /// </summary>
        Intent CreateDailyScheduleViewIntent(Context context, DateTime date)
        {
            var intent = new Intent();
            intent.SetClass(context, typeof(LGDailyScheduleView));
            intent.PutExtra(BaseNotificationUtil.DateKey, DateUtil.YyyyMMddWithSlashStringFromDate(date));
            return intent;
        }
        /// <summary>
        /// Chooses SplashView when the stored flag says the app was killed, otherwise MainView. The
        /// intent is tagged as a plan push, with the link passed as its item ID.
        /// </summary>
        Intent CreateMyPlanPushIntent(Context context, string linkUrl) {
            Intent intent = new Intent();
            if (SharedPreferenceManager.GetAppIsKilled(context)) {
                intent.SetClass(context, typeof(SplashView));
            } else {
                intent.SetClass(context, typeof(MainView));
            }
            intent.PutExtra(NotificationUtil.IntentKeyPushType, (int)PushType.Plan);
            intent.PutExtra(NotificationUtil.IntentKeyPushItemID, linkUrl);
            return intent;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            var content = intent.GetStringExtra(BaseNotificationUtil.ContentKey);

            DateTime date;
            // The format expects twelve digits, from year down to minute. A missing or malformed
            // value leaves date at DateTime.MinValue, which the date-based branches below treat as
            // a reason to post nothing.
            DateTime.TryParseExact(intent.GetStringExtra(BaseNotificationUtil.DateKey), "yyyyMMddHHmm", CultureInfo.CurrentCulture, DateTimeStyles.None, out date);

            var childId = intent.GetStringExtra(BaseNotificationUtil.ChildIDKey);
            var linkUrl = intent.GetStringExtra(NotificationUtil.IntentKeyNotificationLinkUrl);
            var itemScheduleType = intent.GetIntExtra(BaseNotificationUtil.ScheduleTypeKey, -1);
            var scheduleCategory = intent.GetIntExtra(BaseNotificationUtil.CategoryKey, -1);
            var notificationId = intent.GetIntExtra(BaseNotificationUtil.IDKey, -1);
            var redirectsToVaccinationRecordView = intent.GetBooleanExtra(BaseNotificationUtil.VaccineRecordPromotionKey, false);

            // Memo alarms never produce a notification (memos are never reminded).
            if (scheduleCategory == (int)ScheduleCategoryEnum.Memo) { return; }

            Intent resultIntent = null;
            // A MyPlan alarm needs both a child ID and a link, and nothing is posted if either is
            // missing. Only the link is passed on, though.
            if (scheduleCategory == (int)ScheduleCategoryEnum.MyPlan) {
                if (string.IsNullOrEmpty(childId) || string.IsNullOrEmpty(linkUrl)) { return; }
                resultIntent = CreateMyPlanPushIntent(context, linkUrl);
            }
            // Dated categories open the daily schedule view. Maternity examinations qualify only
            // when their schedule type is something other than NoSchedule.
            if ((scheduleCategory == (int)ScheduleCategoryEnum.MaternityHealthExamination && itemScheduleType != (int)ScheduleTypeEnum.NoSchedule)
                || scheduleCategory == (int)ScheduleCategoryEnum.Vaccine
                || scheduleCategory == (int)ScheduleCategoryEnum.Event
                || scheduleCategory == (int)ScheduleCategoryEnum.CMSInfantMedicalExamination || scheduleCategory == (int)ScheduleCategoryEnum.NormalInfantMedicalExamination)
            {
                if (date == DateTime.MinValue) { return; }
                resultIntent = CreateDailyScheduleViewIntent(context, date);
            }
            // VcPromotion comes from a different enum but is compared with the same integer, so
            // both enums share this number space. With the redirect flag set, the alarm opens the
            // vaccination view for its child and marks the intent as coming from this
            // notification; a missing date still suppresses it.
            if (scheduleCategory == (int)LocalNotificationCategoryEnum.VcPromotion && redirectsToVaccinationRecordView)
            {
                if (date == DateTime.MinValue) { return; }
                resultIntent = CreateVaccinationViewIntent(context, childId);
                resultIntent.PutExtra("IsByTappingVaccinationRecordPromotionNotification", true);
            }

            // The remaining kinds only launch the app: Other, VcChildCreation, and VcPromotion
            // without the redirect flag.
            if (scheduleCategory == (int)ScheduleCategoryEnum.Other || scheduleCategory == (int)LocalNotificationCategoryEnum.VcChildCreation || (scheduleCategory == (int)LocalNotificationCategoryEnum.VcPromotion && !redirectsToVaccinationRecordView))
            {
                resultIntent = CreateLaunchIntent(context, scheduleCategory);
            }

            // Maternity examinations with NoSchedule land here rather than in the daily-schedule
            // branch, so each maternity alarm takes exactly one of the two paths.
            if (scheduleCategory == (int)ScheduleCategoryEnum.MaternityHealthExamination && itemScheduleType == (int)ScheduleTypeEnum.NoSchedule)
            {
                resultIntent = CreateLaunchIntent(context, scheduleCategory);
            }

            // CancelCurrent replaces any earlier pending intent that has the same request code, so
            // a reused notification ID carries the latest extras rather than stale ones.
            var pendingIntent = PendingIntent.GetActivity(
                context,
                notificationId,
                resultIntent,
                PendingIntentFlags.CancelCurrent
            );

            // The content text serves as both title and body, in the collapsed form and in the
            // expanded BigText form. Auto-cancel removes the notification once it is tapped.
            var builder = new NotificationCompat.Builder(context, NotificationUtil.NotificationChannelId)
                .SetContentTitle(content)
                .SetContentText(content)
                .SetContentIntent(pendingIntent)
                .SetAutoCancel(true)
                .SetSmallIcon(Resource.Drawable.smallicon);

            var style = new NotificationCompat.BigTextStyle();
            style.BigText(content);
            style.SetBigContentTitle(content);
            builder.SetStyle(style);

            var notification = builder.Build();

            var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
            // Posting with the same ID used as the pending intent's request code makes a repeated
            // alarm replace its earlier notification.
            notificationManager.Notify(notificationId, notification);
        }
    }
}
