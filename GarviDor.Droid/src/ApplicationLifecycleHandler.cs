/*
 * Tracks which activity was last resumed and whether the app is in the background, through
 * Android's activity lifecycle callbacks. Register attaches one shared handler to the Application.
 * Its resumed, stopped and destroyed callbacks then update two static properties that other code
 * reads.
 */
using Android.App;
using Android.OS;

namespace GarviDor.Droid
{
    /// <summary>
    /// Follows the app's activities: the one in the foreground, and whether the app is in the
    /// background (its last resumed activity stopped). Register once, at the app's start.
    /// </summary>
    public class ApplicationLifecycleHandler : Java.Lang.Object, Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// Makes Register add the callbacks only once.
        /// </summary>
        static ApplicationLifecycleHandler _instance;

        /// <summary>
        /// Starts true, so the app counts as in the background until an activity resumes.
        /// </summary>
        public static bool IsInBackground { get; private set; } = true;

        public static Activity Activity { get; private set; }

        public static void Register(Application application)
        {
            if (_instance != null)
            {
                return;
            }
            _instance = new ApplicationLifecycleHandler();
            application.RegisterActivityLifecycleCallbacks(_instance);
        }

        public void OnActivityResumed(Activity activity)
        {
            Activity = activity;
            IsInBackground = false;
        }

        public void OnActivityStopped(Activity activity)
        {
            // Only a stop of the last resumed activity counts. If B resumes before A stops, A's
            // stop leaves the app in the foreground.
            if (activity == Activity)
            {
                IsInBackground = true;
            }
        }

        public void OnActivityDestroyed(Activity activity)
        {
            if (activity == Activity)
            {
                Activity = null;
            }
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) { }

        public void OnActivityStarted(Activity activity) { }

        public void OnActivityPaused(Activity activity) { }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState) { }
    }
}
