/*
 * Sends Google Analytics screen-view and event hits through one static tracker and attaches user
 * and setting values to them as custom dimensions. SetGASingletons must run first. It fills the
 * static GoogleAnalytics instance, tracker and context that the other members read, and any later
 * call to it is ignored. Each Send method builds a hit, passes it through
 * SetCommonCustomDimensions to add values read from Acr.Settings local storage, and sends it on
 * the tracker. SetCustomDimensionsByCurrentPushSetting reports the push preferences kept by
 * SharedPreferenceManager instead, each one gated by whether the OS allows the app's
 * notifications.
 */
using Android.App;
using Android.Content;
using Android.Gms.Analytics;
using Android.Gms.Analytics.HitBuilders;
using GarviDor.Core.Utils;
using Firebase.Iid;
using Java.Lang;
using Acr.Settings;
using Android.Support.V4.App;

namespace GarviDor.Droid.Utils
{
    public class GAManager
    {
        /// <summary>
        /// These three fields are shared by every member and stay null until SetGASingletons runs.
        /// </summary>
        static GoogleAnalytics _gaInstance;
        static Tracker _tracker;
        static Context _appContext;

        public static void SetGASingletons(Context context)
        {
            // The null check makes setup run only once, so the first context passed in is the one
            // kept and later contexts are ignored.
            if (_gaInstance != null)
            {
                return;
            }

            _appContext = context;
            _gaInstance = GoogleAnalytics.GetInstance(_appContext);
            // The tracker is built from the analytics_config XML resource, and then its "&tid"
            // tracking id is overwritten with the SettingsManager value, so the settings value
            // replaces any id set in the XML.
            _tracker = _gaInstance.NewTracker(Resource.Xml.analytics_config);
            _tracker.Set("&tid", SettingsManager.Settings.GATrackingId);
        }

        public static bool OptOut
        {
            set
            {
                // There is no null guard here, so this setter needs SetGASingletons to have run,
                // because _gaInstance is dereferenced directly.
                _gaInstance.AppOptOut = value;
            }
        }

        public static bool AutoTracking
        {
            set
            {
                // Because of the null-conditional call, this does nothing if it runs before
                // SetGASingletons.
                _tracker?.EnableAutoActivityTracking(value);
            }

        }

        /// <summary>
        /// Null or empty values are skipped, so that dimension is left off the hit instead of being
        /// sent blank. For example, with no "LoginType" stored, slot 1 is absent while slot 8 can
        /// still carry the user id.
        /// </summary>
        private static void SetCommonCustomDimensions(HitBuilder hitBuilder)
        {
            string loginType =  Settings.Local.Get<string>("LoginType", null); 
            string fetusDimension = Settings.Local.Get<string>("FetusDimension", null);
            string childDimension = Settings.Local.Get<string>("ChildDimension", null);
            // The key comes from SharedPreferenceManager's constant, but the value is read through
            // Acr.Settings and not through SharedPreferenceManager.GetUserID.
            string userID =  Settings.Local.Get<string>(Droid.Utils.SharedPreferenceManager.PreferenceKey_UserID, null);
            string selectedChildID = Settings.Local.Get<string>("SelectedChildId", null);
            string IID = FirebaseInstanceId.Instance.Id;

            if (!string.IsNullOrEmpty(loginType))
            {
                hitBuilder.SetCustomDimension(1, loginType);
            }
            if (!string.IsNullOrEmpty(fetusDimension))
            {
                hitBuilder.SetCustomDimension(2, fetusDimension);
            }
            if (!string.IsNullOrEmpty(childDimension))
            {
                hitBuilder.SetCustomDimension(3, childDimension);
            }
            if (!string.IsNullOrEmpty(userID))
            {
                hitBuilder.SetCustomDimension(8, userID);
            }
            if (!string.IsNullOrEmpty(selectedChildID))
            {
                hitBuilder.SetCustomDimension(11, selectedChildID);
            }
            // The instance id is attached only when SettingsManager has dynamic links enabled,
            // even when an id exists.
            if (!string.IsNullOrEmpty(IID) && SettingsManager.Settings.DynamicLinkEnable)
            {
                hitBuilder.SetCustomDimension(12, IID);
            }
        }

        public static void SendStartScreen(Activity activity)
        {
            // Reports the activity start before sending the screen view. SendFinishScreen is its
            // counterpart and uses ReportActivityStop.
            _gaInstance.ReportActivityStart(activity);

            ScreenViewBuilder builder = new ScreenViewBuilder();
            SetCommonCustomDimensions(builder);
            _tracker.Send(builder.Build());
        }

        public static void SendScreen(string screenName)
        {
            // The screen name is set on the tracker itself, so it stays in place for that
            // tracker's later hits until it is changed. This includes the hits sent by
            // SendStartScreen, SendFinishScreen and SendEvent.
            _tracker.SetScreenName(screenName);
            ScreenViewBuilder builder = new ScreenViewBuilder();
            SetCommonCustomDimensions(builder);
            _tracker.Send(builder.Build());
        }

        public static void SendFinishScreen(Activity activity)
        {
            _gaInstance.ReportActivityStop(activity);

            ScreenViewBuilder builder = new ScreenViewBuilder();
            SetCommonCustomDimensions(builder);
            _tracker.Send(builder.Build());
        }

        public static void SendEvent(string category, string action, string label, string urlWithCampaign = null)
        {
            EventBuilder builder = new EventBuilder();
            builder
                .SetCategory(category)
                .SetAction(action)
                .SetLabel(label)

            ;

            // User ID
            SetCommonCustomDimensions(builder);

            // キャンペーン測定
            if (!string.IsNullOrEmpty(urlWithCampaign))
            {
                // Campaign fields parsed from the URL are added only when a URL is passed.
                builder.SetCampaignParamsFromUrl(urlWithCampaign);
            }

            _tracker.Send(builder.Build());
        }

        public static void SetCustomDimensionsByCurrentPushSetting()
        {

            // Returns without sending anything when GA was never set up, whereas the Send methods
            // dereference _tracker directly.
            if (_tracker == null)
            {
                return;
            }

            // Each flag is ANDed with the OS notification state, and && short-circuits. When
            // notifications are blocked, the stored preference is not read and every slot from 21
            // to 29 is sent as "False", since bool.ToString gives "True" or "False".
            var settpushEnabled = IsEnableOSNotification() && SharedPreferenceManager.GetPushStatus(Application.Context);
            var settingInfantExaminationPushEnabled = IsEnableOSNotification() && SharedPreferenceManager.GetInfantExaminationPushStatus(Application.Context);
            var settingVaccinePushEnabled = IsEnableOSNotification() && SharedPreferenceManager.GetVaccinePushStatus(Application.Context);
            var settingEventPushEnabled = IsEnableOSNotification() && SharedPreferenceManager.GetEventPushStatus(Application.Context);
            var pushCurrentDay = IsEnableOSNotification() && SharedPreferenceManager.GetCurrentDayPush(Application.Context);
            var pushYestoday = IsEnableOSNotification() && SharedPreferenceManager.GetYestodayPush(Application.Context);
            var push3DaysBefore = IsEnableOSNotification() && SharedPreferenceManager.GetThreeDaysBeforePush(Application.Context);
            var pushWeekBefore = IsEnableOSNotification() && SharedPreferenceManager.GetWeekBeforePush(Application.Context);
            var pushMonthBefore = IsEnableOSNotification() && SharedPreferenceManager.GetMonthBeforePush(Application.Context);

            ScreenViewBuilder builder = new ScreenViewBuilder();
            builder.SetCustomDimension(21, settpushEnabled.ToString());
            builder.SetCustomDimension(22, settingInfantExaminationPushEnabled.ToString());
            builder.SetCustomDimension(23, settingVaccinePushEnabled.ToString());
            builder.SetCustomDimension(24, settingEventPushEnabled.ToString());
            builder.SetCustomDimension(25, pushCurrentDay.ToString());
            builder.SetCustomDimension(26, pushYestoday.ToString());
            builder.SetCustomDimension(27, push3DaysBefore.ToString());
            builder.SetCustomDimension(28, pushWeekBefore.ToString());
            builder.SetCustomDimension(29, pushMonthBefore.ToString());
            _tracker.Send(builder.Build());
        }

        /// <summary>
        /// This is queried again for each of the nine flags, so the result reflects the current
        /// system setting.
        /// </summary>
        private static bool IsEnableOSNotification()
        {
            return NotificationManagerCompat.From(Application.Context).AreNotificationsEnabled();
        }
    }

    public class GAEventAction
    {
        public const string Tap = "タップ";
        public const string Flick = "フリック";
        public const string Receive = "Receive";
    }
}
