// Stand-in-only "OS" of the Android host stand-in: the activity stack, services, broadcasts, notifications, alarms, dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    /// <summary>What the app started outside itself (browser, dialer, mail, picker): it covers the app until Back.</summary>
    public sealed class OutsideActivity : Activity
    {
        internal OutsideActivity(Intent intent, string chooserTitle) { Intent = intent; ChooserTitle = chooserTitle; }
        public string ChooserTitle { get; }
        /// <summary>What the outside app answers (AndroidHost.AnswerOutside); Canceled when the user just goes back.</summary>
        internal void Answer(Result result, Intent data) => SetResult(result, data);
    }

    public sealed class PostedNotification
    {
        internal PostedNotification(string tag, int id, Notification notification) { Tag = tag; Id = id; Notification = notification; }
        public string Tag { get; }
        public int Id { get; }
        public Notification Notification { get; internal set; }
        public DateTime PostedAt { get; internal set; }
    }

    public sealed class Alarm
    {
        internal Alarm(AlarmType type, long triggerAtMillis, PendingIntent operation) { Type = type; TriggerAtMillis = triggerAtMillis; Operation = operation; }
        public AlarmType Type { get; }
        public long TriggerAtMillis { get; }
        public PendingIntent Operation { get; }
        public DateTime TriggerAt => DateTime.UnixEpoch.AddMilliseconds(TriggerAtMillis).ToLocalTime();
    }

    public static partial class AndroidHost
    {
        static readonly List<Dialog> DialogList = new List<Dialog>();
        static readonly List<PopupWindow> PopupList = new List<PopupWindow>();
        static readonly List<Toast> ToastList = new List<Toast>();
        static readonly List<PostedNotification> NotificationList = new List<PostedNotification>();
        static readonly List<Alarm> AlarmList = new List<Alarm>();
        static readonly List<DownloadManager.Request> DownloadList = new List<DownloadManager.Request>();
        static readonly List<Intent> BroadcastLog = new List<Intent>();
        static readonly DateTime BootTime = DateTime.UtcNow;

        /// <summary>The activity stack, bottom first (OutsideActivity entries stand for other apps).</summary>
        public static IReadOnlyList<Activity> Activities { get { lock (Gate) return Stack.ToList(); } }
        public static Activity TopActivity { get { lock (Gate) return Stack.LastOrDefault(); } }
        public static IReadOnlyList<Service> Services { get { lock (Gate) return RunningServices.Values.ToList(); } }
        public static IReadOnlyList<Dialog> ShowingDialogs { get { lock (Gate) return DialogList.ToList(); } }
        public static IReadOnlyList<PopupWindow> ShowingPopups { get { lock (Gate) return PopupList.ToList(); } }
        public static IReadOnlyList<Toast> Toasts { get { lock (Gate) return ToastList.ToList(); } }
        public static IReadOnlyList<PostedNotification> Notifications { get { lock (Gate) return NotificationList.ToList(); } }
        public static IReadOnlyList<Alarm> Alarms { get { lock (Gate) return AlarmList.OrderBy(a => a.TriggerAtMillis).ToList(); } }
        public static IReadOnlyList<DownloadManager.Request> Downloads { get { lock (Gate) return DownloadList.ToList(); } }
        /// <summary>Every broadcast sent, oldest first.</summary>
        public static IReadOnlyList<Intent> Broadcasts { get { lock (Gate) return BroadcastLog.ToList(); } }

        /// <summary>The launcher's badge broadcast (what badge libraries send): extras badge_count, badge_count_package_name.</summary>
        const string ActionBadgeCountUpdate = "android.intent.action.BADGE_COUNT_UPDATE";

        /// <summary>Sends the launcher's badge broadcast for the context's package, as badge libraries do.</summary>
        public static void SendBadgeCount(Context context, int count) =>
            context.SendBroadcast(new Intent(ActionBadgeCountUpdate).PutExtra("badge_count", count).PutExtra("badge_count_package_name", context.PackageName));

        /// <summary>The number the launcher shows on the app's icon: the last badge broadcast for this package (0 = none).</summary>
        public static int BadgeCount
        {
            get
            {
                lock (Gate)
                    return BroadcastLog.LastOrDefault(b => b.Action == ActionBadgeCountUpdate && b.GetStringExtra("badge_count_package_name") == PackageName)
                        ?.GetIntExtra("badge_count", 0) ?? 0;
            }
        }

        /// <summary>A fresh device (Boot): no activities, services, windows, notifications, alarms or records.</summary>
        static void ResetState()
        {
            lock (Gate)
            {
                Stack.Clear();
                RunningServices.Clear();
                DialogList.Clear();
                PopupList.Clear();
                ToastList.Clear();
                NotificationList.Clear();
                AlarmList.Clear();
                DownloadList.Clear();
                BroadcastLog.Clear();
            }
            lock (Crashes) Crashes.Clear();
            lock (LogLines) LogLines.Clear();
            while (Queue.TryDequeue(out _)) { }
            TellStore.Clear();
            _clockOffset = TimeSpan.Zero;
            _shownToasts = _shownCrashes = 0;
            View.FocusedView = null;
        }

        // ---------------- resolving intents ----------------

        static readonly string[] DeviceActions =
        {
            Intent.ActionView, Intent.ActionDial, Intent.ActionSendto, Intent.ActionGetContent, Intent.ActionChooser, Intent.ActionMain,
        };

        static Type TypeOf(ComponentName component, Type baseType)
        {
            if (component == null) return null;
            if (component.Type != null) return baseType.IsAssignableFrom(component.Type) ? component.Type : null;
            return ComponentTypes().FirstOrDefault(t => baseType.IsAssignableFrom(t) &&
                (string.Equals(t.FullName, component.ClassName, StringComparison.OrdinalIgnoreCase)
                 || string.Equals(NameOf(t), component.ClassName, StringComparison.OrdinalIgnoreCase)));
        }

        static string NameOf(Type t) =>
            t.GetCustomAttribute<ActivityAttribute>()?.Name ?? t.GetCustomAttribute<ServiceAttribute>()?.Name ?? t.GetCustomAttribute<BroadcastReceiverAttribute>()?.Name;

        static IEnumerable<Type> ByAction(Type baseType, string action) =>
            action == null ? Enumerable.Empty<Type>() :
            ComponentTypes().Where(t => baseType.IsAssignableFrom(t) && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions != null && f.Actions.Contains(action)))
                .OrderByDescending(t => t.Assembly == AppAssembly);

        static Type ActivityTypeFor(Intent intent) =>
            TypeOf(intent.Component, typeof(Activity)) ?? (intent.Component == null && (intent.Package == null || intent.Package == PackageName) ? ByAction(typeof(Activity), intent.Action).FirstOrDefault() : null);

        /// <summary>The activity that handles the intent: the app's own, or a device app for the usual actions; null if none.</summary>
        public static ComponentName ResolveActivity(Intent intent)
        {
            var type = ActivityTypeFor(intent);
            if (type != null) return new ComponentName(Application, type);
            if (intent.Component == null && DeviceActions.Contains(intent.Action)) return new ComponentName("android", "com.android.internal.app.ResolverActivity");
            return null;
        }

        static ActivityAttribute AttributeOf(Type t) => t.GetCustomAttribute<ActivityAttribute>();

        // ---------------- activities ----------------

        internal static void StartActivity(Context from, Intent intent, int requestCode)
        {
            if (intent == null) throw new ArgumentNullException(nameof(intent));
            var caller = requestCode >= 0 ? FindActivity(from) : null;
            if (!(FindActivity(from) is Activity) && (intent.Flags & ActivityFlags.NewTask) == 0)
                throw new Android.Util.AndroidRuntimeException("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag.");
            var copy = new Intent(intent);
            Post(() => DoStartActivity(copy, caller, requestCode));
        }

        static Activity FindActivity(Context c)
        {
            for (; c != null; c = (c as ContextWrapper)?.BaseContext)
                if (c is Activity a) return a;
            return null;
        }

        static void DoStartActivity(Intent intent, Activity caller, int requestCode)
        {
            var type = ActivityTypeFor(intent);
            if (type == null)
            {
                if (intent.Component != null && intent.Component.PackageName == PackageName)
                {
                    // When no activity is found, the failure goes to ReportCrash from the posted
                    // start instead of being thrown from StartActivity as on Android, so a
                    // try/catch around the call never sees it.
                    ReportCrash(new ActivityNotFoundException("Unable to find explicit activity class " + intent.Component.ClassName));
                    return;
                }
                var shown = intent;
                string title = null;
                if (intent.Action == Intent.ActionChooser && intent.GetBundleExtraValue(Intent.ExtraIntent) is Intent inner)
                {
                    shown = inner;
                    title = intent.GetStringExtra(Intent.ExtraTitle);
                }
                if (!DeviceActions.Contains(shown.Action))
                {
                    ReportCrash(new ActivityNotFoundException("No Activity found to handle " + intent));
                    return;
                }
                PushNew(new OutsideActivity(shown, title), intent, caller, requestCode);
                return;
            }

            var flags = intent.Flags;
            var mode = AttributeOf(type)?.LaunchMode ?? LaunchMode.Multiple;
            Activity root;
            lock (Gate) root = Stack.FirstOrDefault(a => !(a is OutsideActivity));
            if ((flags & ActivityFlags.NewTask) != 0 && (flags & ActivityFlags.ClearTask) == 0 && root != null && IsLauncher(intent) && IsLauncher(root.Intent)
                && root.GetType() == type)
            {
                // The launcher icon (or a launch intent) brings the running task to the front as it is.
                return;
            }
            if ((flags & ActivityFlags.ClearTask) != 0 && (flags & ActivityFlags.NewTask) != 0)
            {
                DestroyAll();
                PushNew(CreateActivity(type), intent, caller, requestCode);
                return;
            }

            var singleTop = (flags & ActivityFlags.SingleTop) != 0 || mode == LaunchMode.SingleTop;
            if (mode == LaunchMode.SingleTask || mode == LaunchMode.SingleInstance || (flags & ActivityFlags.ClearTop) != 0)
            {
                Activity existing;
                lock (Gate) existing = Stack.LastOrDefault(a => a.GetType() == type && !a.IsFinishing && a.State != ActivityState.Destroyed);
                if (existing != null)
                {
                    List<Activity> above;
                    lock (Gate) above = Stack.Skip(Stack.IndexOf(existing) + 1).Reverse().ToList();
                    foreach (var a in above) DestroyEntry(a, true);
                    if (mode != LaunchMode.Multiple || singleTop)
                    {
                        DeliverNewIntent(existing, intent);
                        return;
                    }
                    DestroyEntry(existing, true);
                    PushNew(CreateActivity(type), intent, caller, requestCode);
                    return;
                }
            }

            var top = TopActivity;
            if (singleTop && top != null && top.GetType() == type && !top.IsFinishing)
            {
                DeliverNewIntent(top, intent);
                return;
            }
            PushNew(CreateActivity(type), intent, caller, requestCode);
        }

        static bool IsLauncher(Intent i) => i != null && i.Action == Intent.ActionMain && i.Categories.Contains(Intent.CategoryLauncher);

        static Activity CreateActivity(Type type)
        {
            var activity = Construct<Activity>(type);
            activity.AttachBaseContext(Application);
            return activity;
        }

        static void PushNew(Activity activity, Intent intent, Activity caller, int requestCode)
        {
            var prev = TopActivity;
            if (prev != null && prev.State == ActivityState.Resumed) Pause(prev);
            activity.Intent = activity.Intent ?? intent;
            activity.Caller = caller;
            activity.RequestCode = requestCode;
            lock (Gate) Stack.Add(activity);
            if (!(activity is OutsideActivity))
            {
                try
                {
                    activity.PerformCreate(null);
                    activity.PerformStart();
                    Resume(activity);
                }
                catch (Exception e) { ReportCrash(e); }
            }
            else activity.State = ActivityState.Resumed;
            if (prev != null && prev.State != ActivityState.Destroyed && prev != activity)
            {
                if (!prev.IsFinishing)
                {
                    var state = new Bundle();
                    // onSaveInstanceState runs, but the bundle is not kept, whereas Android stores
                    // it to recreate the activity later; every activity here is created with a
                    // null saved state.
                    Run(() => prev.PerformSaveInstanceState(state));
                }
                Stop(prev);
                // android:noHistory: the activity leaves the stack once another one covers it.
                if (AttributeOf(prev.GetType())?.NoHistory == true) DestroyEntry(prev, true);
            }
        }

        static void DeliverNewIntent(Activity activity, Intent intent)
        {
            var wasResumed = activity.State == ActivityState.Resumed;
            if (wasResumed) Pause(activity);
            Run(() => activity.PerformNewIntent(intent));
            BringToFront(activity);
        }

        /// <summary>Makes the (now top) activity visible and resumed again.</summary>
        static void BringToFront(Activity activity)
        {
            if (activity is OutsideActivity) { activity.State = ActivityState.Resumed; return; }
            try
            {
                if (activity.State == ActivityState.Stopped)
                {
                    activity.PerformRestart();
                    activity.PerformStart();
                }
                if (activity.State != ActivityState.Resumed) Resume(activity);
            }
            catch (Exception e) { ReportCrash(e); }
        }

        static void Resume(Activity activity)
        {
            var results = activity.PendingResults.ToList();
            activity.PendingResults.Clear();
            foreach (var r in results) Run(r);
            activity.PerformResume();
            if (activity.OptionsMenu == null) CreateOptionsMenu(activity);
            if (!DialogsOf(activity).Any()) DispatchWindowFocus(activity, true);
        }

        static void Pause(Activity activity)
        {
            if (activity is OutsideActivity) { activity.State = ActivityState.Paused; return; }
            DispatchWindowFocus(activity, false);
            Run(activity.PerformPause);
        }

        static void Stop(Activity activity)
        {
            if (activity is OutsideActivity) { activity.State = ActivityState.Stopped; return; }
            if (activity.State == ActivityState.Stopped || activity.State == ActivityState.Destroyed) return;
            Run(activity.PerformStop);
        }

        static void Destroy(Activity activity)
        {
            if (activity.State == ActivityState.Destroyed) return;
            foreach (var d in DialogsOf(activity).ToList()) lock (Gate) DialogList.Remove(d);
            lock (Gate) PopupList.RemoveAll(p => FindActivity(p.ContentView?.Context) == activity);
            if (activity is OutsideActivity) { activity.State = ActivityState.Destroyed; return; }
            Run(activity.PerformDestroy);
            activity.State = ActivityState.Destroyed;
        }

        internal static void CreateOptionsMenu(Activity activity)
        {
            Run(() =>
            {
                var menu = new Menu();
                if (!activity.OnCreateOptionsMenu(menu)) { activity.OptionsMenu = new Menu(); return; }
                if (activity is Android.Support.V4.App.FragmentActivity fa)
                    foreach (var f in fa.SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && !f.IsHidden))
                        f.OnCreateOptionsMenu(menu, activity.MenuInflater);
                activity.OnPrepareOptionsMenu(menu);
                activity.OptionsMenu = menu;
            });
        }

        static void DispatchWindowFocus(Activity activity, bool hasFocus)
        {
            if (activity is OutsideActivity) return;
            Run(() => activity.OnWindowFocusChanged(hasFocus));
            foreach (var v in activity.Window.DecorView.Walk().ToList()) Run(() => v.OnWindowFocusChanged(hasFocus));
        }

        internal static void FinishActivity(Activity activity) => Post(() => DestroyEntry(activity, false));

        /// <summary>Takes an activity off the stack: the one below comes back (getting the result first) if it was on top.</summary>
        static void DestroyEntry(Activity activity, bool clearing)
        {
            if (activity.State == ActivityState.Destroyed) return;
            bool wasTop;
            lock (Gate)
            {
                if (!Stack.Contains(activity)) return;
                wasTop = Stack.LastOrDefault() == activity;
                Stack.Remove(activity);
            }
            activity.IsFinishing = true;
            if (activity.State == ActivityState.Resumed) Pause(activity);
            QueueResult(activity);
            var next = TopActivity;
            if (wasTop && !clearing && next != null && next.State != ActivityState.Destroyed) BringToFront(next);
            Stop(activity);
            Destroy(activity);
        }

        static void QueueResult(Activity activity)
        {
            var caller = activity.Caller;
            if (activity.RequestCode < 0 || caller == null || caller.State == ActivityState.Destroyed) return;
            var code = activity.RequestCode;
            var result = activity.ResultCode;
            var data = activity.ResultData;
            Action deliver = () => caller.PerformActivityResult(code, result, data);
            if (caller.State == ActivityState.Resumed) Post(deliver);
            else caller.PendingResults.Add(deliver);
        }

        static void DestroyAll()
        {
            List<Activity> all;
            lock (Gate) all = Stack.AsEnumerable().Reverse().ToList();
            foreach (var a in all) DestroyEntry(a, true);
        }

        /// <summary>The user swipes the app away from recents: started services get OnTaskRemoved, activities are destroyed.</summary>
        public static void RemoveTask()
        {
            var root = Activities.FirstOrDefault()?.Intent;
            DestroyAll();
            foreach (var s in Services) Run(() => s.OnTaskRemoved(root));
            Settle();
        }

        /// <summary>Answers the outside app on top (the picker/sign-in it stands for) and returns to the app.</summary>
        public static bool AnswerOutside(Result result, Intent data)
        {
            if (!(TopActivity is OutsideActivity outside)) return false;
            outside.Answer(result, data);
            outside.Finish();
            Settle();
            return true;
        }

        // ---------------- services ----------------

        /// <summary>Starts a service by component or by action ([Service] with a matching [IntentFilter]); null if none.</summary>
        public static ComponentName StartService(Intent intent)
        {
            // An implicit intent is resolved here by its action, whereas Android 5.0 and later
            // throw IllegalArgumentException for implicit service intents from apps that target
            // them.
            var type = TypeOf(intent.Component, typeof(Service)) ?? (intent.Component == null ? ByAction(typeof(Service), intent.Action).FirstOrDefault() : null);
            if (type == null) return null;
            var copy = new Intent(intent);
            Post(() =>
            {
                Service service;
                lock (Gate) RunningServices.TryGetValue(type, out service);
                if (service == null)
                {
                    service = Construct<Service>(type);
                    service.AttachBaseContext(Application);
                    lock (Gate) RunningServices[type] = service;
                    Run(service.OnCreate);
                }
                // Start ids come from one counter shared by all services, and the flags are always
                // 0, whereas Android keeps a separate start id count for each service.
                var id = System.Threading.Interlocked.Increment(ref _startId);
                Run(() => service.OnStartCommand(copy, 0, id));
            });
            return new ComponentName(Application, type);
        }

        internal static bool StopService(Intent intent)
        {
            var type = TypeOf(intent.Component, typeof(Service));
            Service service = null;
            lock (Gate) if (type != null) RunningServices.TryGetValue(type, out service);
            if (service == null) return false;
            StopService(service);
            return true;
        }

        internal static void StopService(Service service)
        {
            Post(() =>
            {
                bool removed;
                lock (Gate) removed = RunningServices.Remove(service.GetType());
                if (removed) Run(service.OnDestroy);
            });
        }

        // ---------------- broadcasts ----------------

        /// <summary>Sends a broadcast to the receiver it names, or to every [BroadcastReceiver] whose [IntentFilter] has its action.</summary>
        public static void SendBroadcast(Intent intent)
        {
            var copy = new Intent(intent);
            lock (Gate) BroadcastLog.Add(copy);
            if (copy.Package != null && copy.Package != PackageName) return;
            var explicitType = TypeOf(copy.Component, typeof(BroadcastReceiver));
            // Implicit broadcasts reach every manifest receiver whose filter has the action,
            // whereas apps targeting Android 8.0 or later get most implicit broadcasts only
            // through receivers registered at runtime.
            var types = explicitType != null ? new[] { explicitType } : copy.Component == null ? ByAction(typeof(BroadcastReceiver), copy.Action).ToArray() : new Type[0];
            foreach (var type in types)
            {
                Post(() =>
                {
                    var receiver = Construct<BroadcastReceiver>(type);
                    receiver.OnReceive(Application, copy);
                });
            }
        }

        // ---------------- notifications ----------------

        internal static void PostNotification(string tag, int id, Notification notification)
        {
            lock (Gate)
            {
                var existing = NotificationList.FirstOrDefault(n => n.Tag == tag && n.Id == id);
                if (existing != null) { existing.Notification = notification; existing.PostedAt = Now; }
                else NotificationList.Add(new PostedNotification(tag, id, notification) { PostedAt = Now });
            }
        }

        internal static void CancelNotification(string tag, int id) { lock (Gate) NotificationList.RemoveAll(n => n.Tag == tag && n.Id == id); }
        internal static void CancelAllNotifications() { lock (Gate) NotificationList.Clear(); }

        /// <summary>Taps the notification (1 = first on the screen dump): sends its content intent; auto-cancel removes it.</summary>
        public static void TapNotification(int number)
        {
            var list = Notifications;
            if (number < 1 || number > list.Count) throw new ArgumentOutOfRangeException(nameof(number), "There are " + list.Count + " notifications");
            var posted = list[number - 1];
            if (posted.Notification.AutoCancel) lock (Gate) NotificationList.Remove(posted);
            var pi = posted.Notification.ContentIntent;
            if (pi != null && !pi.Cancelled) Run(pi.Send);
            Settle();
        }

        // ---------------- alarms ----------------

        internal static void SetAlarm(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            if (type == AlarmType.ElapsedRealtime || type == AlarmType.ElapsedRealtimeWakeup)
                triggerAtMillis += (long)(BootTime - DateTime.UnixEpoch).TotalMilliseconds;
            lock (Gate)
            {
                AlarmList.RemoveAll(a => Same(a.Operation, operation));
                AlarmList.Add(new Alarm(type, triggerAtMillis, operation));
            }
        }

        internal static void CancelAlarm(PendingIntent operation) { lock (Gate) AlarmList.RemoveAll(a => Same(a.Operation, operation)); }

        static bool Same(PendingIntent a, PendingIntent b) =>
            a == b || (a.Type == b.Type && a.RequestCode == b.RequestCode && a.Intent.FilterEquals(b.Intent));

        static void FireDueAlarms()
        {
            var now = CurrentTimeMillis;
            List<Alarm> due;
            lock (Gate)
            {
                due = AlarmList.Where(a => a.TriggerAtMillis <= now).OrderBy(a => a.TriggerAtMillis).ToList();
                foreach (var a in due) AlarmList.Remove(a);
            }
            foreach (var a in due)
                if (!a.Operation.Cancelled) Run(a.Operation.Send);
        }

        // ---------------- downloads, toasts ----------------

        internal static long EnqueueDownload(DownloadManager.Request request)
        {
            lock (Gate)
            {
                DownloadList.Add(request);
                return DownloadList.Count;
            }
        }

        /// <summary>
        /// Toasts stay in the list and never expire here, unlike Android, where a toast disappears
        /// after its duration.
        /// </summary>
        internal static void ShowToast(Toast toast) { lock (Gate) ToastList.Add(toast); }

        // ---------------- dialogs and popups ----------------

        static IEnumerable<Dialog> DialogsOf(Activity activity)
        {
            lock (Gate) return DialogList.Where(d => d.OwnerActivity == activity).ToList();
        }

        internal static void ShowDialog(Dialog dialog)
        {
            var owner = dialog.OwnerActivity;
            bool first;
            lock (Gate)
            {
                first = !DialogList.Any(d => d.OwnerActivity == owner);
                DialogList.Remove(dialog);
                DialogList.Add(dialog);
            }
            if (first && owner != null && owner.State == ActivityState.Resumed) DispatchWindowFocus(owner, false);
            RequestLayout();
        }

        internal static void DismissDialog(Dialog dialog)
        {
            var owner = dialog.OwnerActivity;
            bool last;
            lock (Gate)
            {
                if (!DialogList.Remove(dialog)) return;
                last = !DialogList.Any(d => d.OwnerActivity == owner);
            }
            if (last && owner != null && owner.State == ActivityState.Resumed) DispatchWindowFocus(owner, true);
        }

        internal static void ShowPopup(PopupWindow popup) { lock (Gate) { PopupList.Remove(popup); PopupList.Add(popup); } RequestLayout(); }
        internal static void DismissPopup(PopupWindow popup) { lock (Gate) PopupList.Remove(popup); }
    }
}

namespace Android.Content
{
    public class ActivityNotFoundException : Java.Lang.Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Util
{
    public class AndroidRuntimeException : Java.Lang.Exception
    {
        public AndroidRuntimeException(string message) : base(message) { }
    }
}

namespace Android.Content
{
    public partial class Intent
    {
        internal object GetBundleExtraValue(string name) => _extras?.GetValue(name);
    }
}
