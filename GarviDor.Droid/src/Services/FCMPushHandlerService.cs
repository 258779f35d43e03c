/*
 * Receives Firebase data messages and turns each into either a launcher badge update or a system
 * notification. Messages are ignored when push is turned off or no user ID is stored. A message
 * without text only sets the badge. A message with text posts a notification whose tap either
 * broadcasts the push ID to the click receiver (default type) or opens the splash screen with the
 * push type and item ID. When an activity is in the foreground, an alert with the same text is
 * shown too, and its OK button reports the push ID to the server.
 */
using Android.App;
using Android.Content;
using Firebase.Messaging;
using MvvmCross.Platforms.Android.Core;
using System;
using Android.Support.V4.App;
using GarviDor.Core.Utils;
using GarviDor.Core.Services;
using System.Threading.Tasks;
using GarviDor.Core.Enums;
using System.Collections.Generic;
using GarviDor.Droid.Utils;
using Acr.Settings;

namespace GarviDor.Droid.Services {
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FCMPushHandlerService : FirebaseMessagingService {
        const string TAG = nameof(FCMPushHandlerService);
        // A shared counter that gives each notification posted in this process a distinct ID and
        // request code. It starts again from 1 whenever the process is recreated.
        private static int NotificationID = 1;

        public override void OnMessageReceived(RemoteMessage message) {

            if (!SharedPreferenceManager.GetPushStatus(this) || string.IsNullOrEmpty(SharedPreferenceManager.GetUserID(this))) {
                return;
            }

            string pushDeliveryId;
            // Each payload field is read separately, and a missing or bad value falls back to a
            // default instead of aborting the message. For example, a non-numeric pushType becomes
            // Default.
            try {
                pushDeliveryId = message.Data["PushDeliveryID"];
            } catch(Exception) {
                pushDeliveryId = "";
            }

            string targetMessage;
            try {
                targetMessage = message.Data["message"];
            } catch(Exception) {
                targetMessage = "";
            }

            int targetPushType;
            try {
                targetPushType = int.Parse(message.Data["pushType"]);
            }catch(Exception) { 
                targetPushType = (int)PushType.Default;
            }

            string targetItemId;
            try {
                targetItemId = message.Data["itemID"];
            }catch(Exception) {
                targetItemId = "";
            }

            // A message without text is a silent badge update. A missing or non-numeric badge
            // value becomes 0, which clears the count.
            if (string.IsNullOrEmpty(targetMessage)) {
                int badgeNumber;
                try {
                    badgeNumber = int.Parse(message.Data["badge"]);
                } catch(Exception) {
                    badgeNumber = 0;
                }
                UpdateBadgeNumber(this, badgeNumber);
            } else {
                // Setup is ensured before SettingsManager is read for the notification title used
                // in both branches.
                MvxAndroidSetupSingleton.EnsureSingletonAvailable(this).EnsureInitialized();

                if (targetPushType == (int)PushType.Default) {
                    CreateNotification(this, SettingsManager.Settings.NotificationTitle, targetMessage, pushDeliveryId);
                } else {
                    // Typed pushes need an item to navigate to. Without an item ID the message is
                    // dropped, and no notification is posted.
                    if (string.IsNullOrEmpty(targetItemId)) { return; }
                    ProcessNotificationNavigate(this, SettingsManager.Settings.NotificationTitle, targetMessage, targetPushType, targetItemId, pushDeliveryId);
                }
            }
        }

        // Builds a notification that opens the splash screen in a new, cleared task, with the push
        // type, item ID and delivery ID as extras. It then also shows the foreground alert.
        void ProcessNotificationNavigate(Context context, string title, string desc, int pushType, string itemId, string pushId) {
            // The counter is post-incremented, so the first notification uses ID 1 and the next
            // uses 2.
            int notificationID = NotificationID++;
            Intent intent =new Intent(context, typeof(Views.SplashView));
            intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            intent.PutExtra(NotificationUtil.IntentKeyPushType, pushType);
            intent.PutExtra(NotificationUtil.IntentKeyPushItemID, itemId);
            intent.PutExtra(NotificationUtil.IntentKeyPushID, pushId);

            NotificationManager notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;
            // Using the notification ID as the request code keeps the pending intents of different
            // notifications apart; CancelCurrent replaces only one with the same code.
            PendingIntent pendingIntent = PendingIntent.GetActivity(context, notificationID, intent, PendingIntentFlags.CancelCurrent);
            var builder = new NotificationCompat.Builder(context, NotificationUtil.NotificationChannelId);
                builder.SetContentTitle(title)
                       .SetContentText(desc)
                       .SetContentIntent(pendingIntent)
                       .SetAutoCancel(true)
                       .SetSmallIcon(Resource.Drawable.smallicon);

            var style = new NotificationCompat.BigTextStyle();
            style.BigText(desc);
            style.SetBigContentTitle(title);
            builder.SetStyle(style);

            var notification = builder.Build();
            notificationManager.Notify(notificationID, notification); 

            DialogNotify(title, desc, pushId);
        }

        // Default pushes route their tap through the RemotePushClick broadcast, limited to this
        // package. The click receiver then reports the delivery ID before launching the app.
        void CreateNotification(Context context, string title, string desc, string pushId) {
            int notificationID = NotificationID++;
            Intent intent = new Intent();
            intent.SetAction("RemotePushClick")
                  .SetPackage(context.PackageName)
                  .PutExtra(NotificationUtil.IntentKeyPushID, pushId);
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(context, notificationID, intent, PendingIntentFlags.CancelCurrent);
            NotificationManager notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;
            var builder = new NotificationCompat.Builder(context, NotificationUtil.NotificationChannelId);
                builder.SetContentTitle(title)
                       .SetContentText(desc)
                       .SetContentIntent(pendingIntent)
                       .SetAutoCancel(true)
                       .SetSmallIcon(Resource.Drawable.smallicon);

            var style = new NotificationCompat.BigTextStyle();
            style.BigText(desc);
            style.SetBigContentTitle(title);
            builder.SetStyle(style);

            var notification = builder.Build();
            notificationManager.Notify(notificationID, notification);

            DialogNotify(title, desc, pushId);
        }

        protected void DialogNotify(string title, string message, string pushId) {
            // No alert is shown when the app is in the background or no activity is tracked; the
            // notification alone remains.
            if (ApplicationLifecycleHandler.IsInBackground || ApplicationLifecycleHandler.Activity == null) { return; }
            // Message callbacks run off the UI thread, so building the dialog is posted to the
            // tracked activity.
            ApplicationLifecycleHandler.Activity.RunOnUiThread(() => {
                AlertDialog.Builder alert = new AlertDialog.Builder(ApplicationLifecycleHandler.Activity);
                AlertDialog alertDialog = alert.Create();
                alertDialog.SetTitle(title);
                alertDialog.SetButton("OK", (s, ev) => {
                    alertDialog.Dismiss();
                    // Reporting runs off the UI thread. Here the token comes from the
                    // ISecretDataUtil service rather than from preferences, unlike in the click
                    // receiver.
                    var task = Task.Run(() => {
                        var dataSyncService = MvvmCross.Mvx.Resolve<IDataSyncService>();
                        var request = new CollectRemotePushInfoRequest
                        {
                            PushDeliveryIDs = new List<string>() { pushId }
                        };
                        var secretData = MvvmCross.Mvx.Resolve<ISecretDataUtil>();
                        dataSyncService.CollectRemotePushInfo(request, secretData.Get("SecretData_AccessToken"));
                    });
                });
                alertDialog.SetMessage(message);
                alertDialog.Show();
            });
        }

        // A count of zero removes the badge and then also applies a count of zero. Any other
        // number is applied directly.
        void UpdateBadgeNumber(Context context, int badgeNumber) {
            if(badgeNumber == 0) {
                ME.Leolin.Shortcutbadger.ShortcutBadger.RemoveCount(context);
            }
            ME.Leolin.Shortcutbadger.ShortcutBadger.ApplyCount(context, badgeNumber);
        }
    }
}
