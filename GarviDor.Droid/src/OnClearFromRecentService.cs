/*
 * Tracks in shared preferences whether the app's task was swiped away: starting the service stores
 * false, and removing the task from recents cancels all of the app's notifications, stores true
 * and stops the service.
 */
using Android.App;
using Android.Content;
using Android.OS;
using GarviDor.Droid.Utils;

namespace GarviDor.Droid
{
    [Service(Label = "OnClearFromRecentService")]
    public class OnClearFromRecentService : Service
    {
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            SharedPreferenceManager.SetAppIsKilled(this, false);
            // NotSticky means the system does not restart the service after killing it.
            return StartCommandResult.NotSticky;
        }

        public override void OnTaskRemoved(Intent rootIntent)
        {
            string ns = Context.NotificationService;
            NotificationManager nMgr = GetSystemService(ns) as NotificationManager;
            nMgr.CancelAll();
            SharedPreferenceManager.SetAppIsKilled(this, true);
            StopSelf();
        }
    }
}
