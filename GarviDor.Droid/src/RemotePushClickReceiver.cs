/*
 * Handles taps on remote push notifications. When a push delivery ID is present, it reports that
 * ID to the server on a background task. It then restarts the app at the splash screen as a fresh
 * task.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Preferences;
using GarviDor.Droid.Utils;
using MvvmCross.Platforms.Android.Core;

namespace GarviDor.Droid
{
    [BroadcastReceiver]
    [IntentFilter(new[] { "RemotePushClick" })]
    public class RemotePushClickReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // MvvmCross setup is ensured here, before the background task resolves the data sync
            // service from its IoC container.
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(context).EnsureInitialized();
            string pushId;
            pushId = intent.Extras.GetString(NotificationUtil.IntentKeyPushID);
            if (!string.IsNullOrEmpty(pushId))
            {
                Task.Run(() =>
                {
                    var dataSyncService = MvvmCross.Mvx.IoCProvider.Resolve<Core.Services.IDataSyncService>();
                    var request = new CollectRemotePushInfoRequest
                    {
                        PushDeliveryIDs = new System.Collections.Generic.List<string>() { pushId }
                    };
                    // The stored access token is read from default preferences and decrypted. A
                    // missing entry passes an empty string to the decryption.
                    var token = AESUtils.AESDecrypt(PreferenceManager.GetDefaultSharedPreferences(context).GetString("SecretData_AccessToken", ""));
                    dataSyncService.CollectRemotePushInfo(request, token);
                });
            }

            var serviceIntent = new Intent(context, typeof(Views.SplashView));
            // ClearTask together with NewTask discards any existing activities, so the splash
            // screen starts on a clean back stack. NewTask is also required to start an activity
            // from a receiver context.
            serviceIntent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            context.StartActivity(serviceIntent);
        }
    }
}
