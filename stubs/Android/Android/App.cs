// Stand-in for Mono.Android (not served): Android.App (activities and services run by AndroidHost, dialogs, alarms, notifications, downloads).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ContentFrame = Android.Views.ContentFrame;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Name { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public string Theme { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public bool NoHistory { get; set; }
        public string Icon { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Label { get; set; }
        public string Name { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Label { get; set; }
        public string Name { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPath { get; set; }
        public string DataPathPrefix { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }

    public enum ActionBarNavigationMode
    {
        Standard = 0,
        List = 1,
        Tabs = 2,
    }

    /// <summary>The application object: the app-wide context.</summary>
    public class Application : ContextWrapper
    {
        public Application() { }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) { }

        /// <summary>The app context of the running app.</summary>
        public static Context Context => AndroidHost.Application;

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }

        internal readonly List<IActivityLifecycleCallbacks> LifecycleCallbacks = new List<IActivityLifecycleCallbacks>();

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => LifecycleCallbacks.Add(callback);

        /// <summary>Told of every activity's lifecycle steps, after the activity's own callback.</summary>
        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityDestroyed(Activity activity);
        }
    }

    internal enum ActivityState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }

    /// <summary>A screen. AndroidHost creates it (by Type) and runs its lifecycle on the UI thread.</summary>
    public class Activity : ContextThemeWrapper
    {
        Window _window;
        string _title;
        internal ActivityState State;
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal readonly List<Action> PendingResults = new List<Action>();
        internal Menu OptionsMenu;
        internal bool BackTracking;

        public Activity() { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) { }

        public Intent Intent { get; set; }
        public Application Application => AndroidHost.Application;
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed => State == ActivityState.Destroyed;
        public bool IsTaskRoot => AndroidHost.Activities.FirstOrDefault() == this;
        public ComponentName ComponentName => new ComponentName(this, GetType());
        public Activity Parent => null;

        public Window Window => _window ?? (_window = new Window(this));
        public IWindowManager WindowManager => Android.Views.WindowManager.Instance;
        public View CurrentFocus => Window.CurrentFocus;
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);

        public string Title
        {
            get => _title ?? GetType().GetCustomAttributes(typeof(ActivityAttribute), true).OfType<ActivityAttribute>().FirstOrDefault()?.Label ?? "";
            set { _title = value; OnTitleChanged(value); }
        }

        internal virtual void OnTitleChanged(string title) { }

        // ---- lifecycle (called by the host) ----
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }

        internal void PerformCreate(Bundle state) { OnCreate(state); State = ActivityState.Created; Tell(c => c.OnActivityCreated(this, state)); }
        internal void PerformStart() { OnStart(); State = ActivityState.Started; Tell(c => c.OnActivityStarted(this)); }
        internal void PerformRestart() => OnRestart();
        internal void PerformResume() { OnResume(); OnPostResume(); State = ActivityState.Resumed; Tell(c => c.OnActivityResumed(this)); }
        internal void PerformPause() { OnPause(); State = ActivityState.Paused; Tell(c => c.OnActivityPaused(this)); }
        internal void PerformStop() { OnStop(); State = ActivityState.Stopped; Tell(c => c.OnActivityStopped(this)); }
        internal void PerformDestroy() { OnDestroy(); State = ActivityState.Destroyed; Tell(c => c.OnActivityDestroyed(this)); }
        internal void PerformSaveInstanceState(Bundle outState) { OnSaveInstanceState(outState); Tell(c => c.OnActivitySaveInstanceState(this, outState)); }

        void Tell(Action<Application.IActivityLifecycleCallbacks> step)
        {
            foreach (var callback in AndroidHost.Application?.LifecycleCallbacks.ToList() ?? new List<Application.IActivityLifecycleCallbacks>())
                step(callback);
        }
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        // ---- content ----
        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) => Window.SetContentView(view, @params);
        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)Window.FindViewById(id);

        // ---- menu ----
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        internal virtual bool DispatchOptionsItemSelected(IMenuItem item) => OnOptionsItemSelected(item);
        public virtual void InvalidateOptionsMenu() => AndroidHost.Post(() => AndroidHost.CreateOptionsMenu(this));

        // ---- keys and touches ----
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back) { BackTracking = true; return true; }
            return false;
        }

        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back && BackTracking)
            {
                BackTracking = false;
                OnBackPressed();
                return true;
            }
            return false;
        }

        public virtual void OnBackPressed() => Finish();

        public virtual bool DispatchTouchEvent(MotionEvent ev)
        {
            if (Window.SuperDispatchTouchEvent(ev)) return true;
            return OnTouchEvent(ev);
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        // ---- navigation ----
        public override void StartActivity(Intent intent) => AndroidHost.StartActivity(this, intent, -1);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => AndroidHost.StartActivity(this, intent, requestCode);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            AndroidHost.FinishActivity(this);
        }

        /// <summary>
        /// Both animation ids are ignored in this stub, so no transition is applied; Android plays
        /// the given enter and exit animations for the activity change that was just started or
        /// finished.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }

        public void RunOnUiThread(Action action)
        {
            if (AndroidHost.IsUiThread) action();
            else AndroidHost.Post(action);
        }

        // ---- permissions: the device grants what is asked ----
        public void RequestPermissions(string[] permissions, int requestCode) =>
            AndroidHost.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));

        /// <summary>
        /// This stub always answers false; Android answers true when the user has already denied
        /// the permission once and a rationale should be shown.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
    }

    public enum StartCommandResult
    {
        NotSticky = 2,
        Sticky = 1,
        RedeliverIntent = 3,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2,
    }

    /// <summary>Background component; AndroidHost creates it on the first start and calls OnStartCommand per start.</summary>
    public abstract class Service : ContextWrapper
    {
        protected Service() { }
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) { }

        public Application Application => AndroidHost.Application;

        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
        public abstract IBinder OnBind(Intent intent);
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public virtual void OnTaskRemoved(Intent rootIntent) { }

        public void StopSelf() => AndroidHost.StopService(this);
    }

    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        NoCreate = 0x20000000,
        CancelCurrent = 0x10000000,
        UpdateCurrent = 0x08000000,
        Immutable = 0x04000000,
    }

    /// <summary>An intent to send later (from a notification or an alarm); matched like Android (request code + filter).</summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        internal enum Kind { Activity, Broadcast, Service }
        static readonly List<PendingIntent> Live = new List<PendingIntent>();

        PendingIntent(Kind kind, int requestCode, Intent intent) { Type = kind; RequestCode = requestCode; Intent = intent; }

        internal Kind Type { get; }
        internal int RequestCode { get; }
        internal Intent Intent { get; private set; }
        internal bool Cancelled { get; private set; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            Get(Kind.Activity, requestCode, intent, flags);

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            Get(Kind.Broadcast, requestCode, intent, flags);

        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            Get(Kind.Service, requestCode, intent, flags);

        /// <summary>
        /// Only CancelCurrent, UpdateCurrent and NoCreate change the result here, and the context
        /// argument of the public factories is not used. OneShot is ignored, so the same pending
        /// intent can be sent any number of times, while Android lets a one-shot pending intent be
        /// sent only once.
        /// </summary>
        static PendingIntent Get(Kind kind, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            lock (Live)
            {
                var existing = Live.FirstOrDefault(p => p.Type == kind && p.RequestCode == requestCode && p.Intent.FilterEquals(intent));
                if (existing != null)
                {
                    if ((flags & PendingIntentFlags.CancelCurrent) != 0) existing.Cancel();
                    else
                    {
                        if ((flags & PendingIntentFlags.UpdateCurrent) != 0) existing.Intent = new Intent(intent);
                        return existing;
                    }
                }
                if ((flags & PendingIntentFlags.NoCreate) != 0) return null;
                var created = new PendingIntent(kind, requestCode, new Intent(intent));
                Live.Add(created);
                return created;
            }
        }

        public void Cancel()
        {
            lock (Live) Live.Remove(this);
            Cancelled = true;
        }

        /// <summary>Performs the intent: starts the activity (as a new task), sends the broadcast or starts the service.</summary>
        public void Send()
        {
            if (Cancelled) throw new CanceledException();
            var intent = new Intent(Intent);
            switch (Type)
            {
                case Kind.Activity:
                    intent.AddFlags(ActivityFlags.NewTask);
                    AndroidHost.StartActivity(AndroidHost.Application, intent, -1);
                    break;
                case Kind.Broadcast: AndroidHost.SendBroadcast(intent); break;
                case Kind.Service: AndroidHost.StartService(intent); break;
            }
        }

        public override string ToString() => "PendingIntent{" + Type + " #" + RequestCode + " " + Intent + "}";

        public class CanceledException : Java.Lang.Exception { }
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1,
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3,
    }

    /// <summary>Alarms are kept by the host; AndroidHost.AdvanceClock sends the due ones.</summary>
    public class AlarmManager : Java.Lang.Object
    {
        internal static readonly AlarmManager Instance = new AlarmManager();

        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => AndroidHost.SetAlarm(type, triggerAtMillis, operation);
        /// <summary>
        /// This stub makes no difference between exact and inexact alarms and schedules both
        /// through the host the same way. On Android, Set may be delayed or batched by the system,
        /// while SetExact fires at the given time.
        /// </summary>
        public void SetExact(AlarmType type, long triggerAtMillis, PendingIntent operation) => Set(type, triggerAtMillis, operation);
        public void Cancel(PendingIntent operation) => AndroidHost.CancelAlarm(operation);
    }

    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
    }

    /// <summary>A built notification (what the builders produce).</summary>
    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; internal set; }
        public string ContentTitle { get; internal set; }
        public string ContentText { get; internal set; }
        public string BigText { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public int SmallIcon { get; internal set; }
    }

    /// <summary>Posted notifications are shown on the screen dump; tapping one sends its content intent.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();
        internal readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();

        public void Notify(int id, Notification notification) => AndroidHost.PostNotification(null, id, notification);
        public void Notify(string tag, int id, Notification notification) => AndroidHost.PostNotification(tag, id, notification);
        public void Cancel(int id) => AndroidHost.CancelNotification(null, id);
        public void CancelAll() => AndroidHost.CancelAllNotifications();
        public void CreateNotificationChannel(NotificationChannel channel) { lock (Channels) Channels[channel.Id] = channel; }
        /// <summary>
        /// This stub always reports true. Android returns false when the user has turned off
        /// notifications for the app.
        /// </summary>
        public bool AreNotificationsEnabled() => true;
    }

    public enum DownloadVisibility
    {
        Visible = 0,
        VisibleNotifyCompleted = 1,
        Hidden = 2,
    }

    /// <summary>Download requests are recorded by the host (shown on the screen dump).</summary>
    public class DownloadManager : Java.Lang.Object
    {
        internal static readonly DownloadManager Instance = new DownloadManager();

        public long Enqueue(Request request) => AndroidHost.EnqueueDownload(request);

        public class Request : Java.Lang.Object
        {
            public Request(Android.Net.Uri uri) { Uri = uri; }
            public Android.Net.Uri Uri { get; }
            public string Title { get; private set; }
            public string Description { get; private set; }
            public string MimeType { get; private set; }
            public string Destination { get; private set; }
            public DownloadVisibility Visibility { get; private set; }
            public IList<KeyValuePair<string, string>> Headers { get; } = new List<KeyValuePair<string, string>>();

            public Request AddRequestHeader(string header, string value) { Headers.Add(new KeyValuePair<string, string>(header, value)); return this; }
            /// <summary>
            /// The body is empty in this stub. On Android, this call lets the media scanner index
            /// the downloaded file once it completes.
            /// </summary>
            public void AllowScanningByMediaScanner() { }
            public Request SetDestinationInExternalPublicDir(string dirType, string subPath)
            {
                Destination = System.IO.Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(dirType).Path, subPath);
                return this;
            }
            public Request SetNotificationVisibility(DownloadVisibility visibility) { Visibility = visibility; return this; }
            public Request SetTitle(string title) { Title = title; return this; }
            public Request SetDescription(string description) { Description = description; return this; }
            public Request SetMimeType(string mimeType) { MimeType = mimeType; return this; }
        }
    }

    /// <summary>A window over the activity. Show puts it on the screen dump; its views and buttons are tappable.</summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        Window _window;

        public Dialog(Context context) : this(context, 0) { }
        public Dialog(Context context, int themeResId) { Context = context; ThemeResId = themeResId; }

        public Context Context { get; }
        internal int ThemeResId { get; }
        public Window Window => _window ?? (_window = new Window(Context));
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public string Title { get; private set; }
        internal bool Created { get; private set; }

        /// <summary>The activity this dialog belongs to (its context), if any.</summary>
        internal Activity OwnerActivity
        {
            get
            {
                for (var c = Context; c != null; c = (c as ContextWrapper)?.BaseContext)
                    if (c is Activity a) return a;
                return null;
            }
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }

        public virtual void SetTitle(string title) => Title = title;
        public void SetTitle(int titleId) => SetTitle(Context.Resources.GetString(titleId));
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// The flag is dropped in this stub, so touches outside the dialog never cancel it. Android
        /// keeps the flag and cancels the dialog on such a touch when it is set.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public void SetContentView(View view) => Window.SetContentView(view);
        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)Window.FindViewById(id);

        public virtual void Show()
        {
            if (IsShowing) return;
            if (!Created)
            {
                Created = true;
                OnCreate(null);
            }
            IsShowing = true;
            OnStart();
            AndroidHost.ShowDialog(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            OnStop();
            AndroidHost.DismissDialog(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>
        /// In this stub, hiding is a full dismiss, so OnStop runs and DismissEvent fires. Android's
        /// hide only makes the window invisible, keeps the dialog, and fires no dismiss listener.
        /// </summary>
        public void Hide() => Dismiss();

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
    }

    /// <summary>Dialog with a title, message, up to three buttons, an item list or a custom view.</summary>
    public class AlertDialog : Dialog
    {
        public const int ThemeHoloLight = 3;
        internal readonly SortedDictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons =
            new SortedDictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;
        public const int ButtonNeutral = -3;

        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

        public string Message { get; private set; }
        public View CustomTitle { get; private set; }
        public View View { get; private set; }
        internal string[] Items { get; private set; }
        internal EventHandler<DialogClickEventArgs> ItemsHandler { get; private set; }

        public void SetMessage(string message) => Message = message;
        public void SetCustomTitle(View customTitleView) => CustomTitle = customTitleView;
        public void SetView(View view) => View = view;

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) =>
            Buttons[whichButton] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(ButtonPositive, text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(ButtonNegative, text, handler);

        internal void SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { Items = items; ItemsHandler = handler; }

        public override void Show()
        {
            if (!IsShowing && !Created)
            {
                // The window shows the custom title, the message, the custom view: views the device can reach.
                var box = new ContentFrame(Context);
                if (CustomTitle != null) { (CustomTitle.Parent as ViewGroup)?.RemoveView(CustomTitle); box.AddView(CustomTitle); }
                if (View != null) { (View.Parent as ViewGroup)?.RemoveView(View); box.AddView(View); }
                Window.SetContentView(box);
            }
            base.Show();
        }

        /// <summary>Presses a button (which = ButtonPositive/-Negative/-Neutral) or an item (which = index); the dialog then closes.</summary>
        public void PerformButton(int which)
        {
            if (which >= 0)
            {
                ItemsHandler?.Invoke(this, new DialogClickEventArgs(which));
                Dismiss();
                return;
            }
            if (!Buttons.TryGetValue(which, out var button)) return;
            button.Value?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context _context;
            readonly int _theme;
            string _title, _message;
            View _customTitle, _view;
            bool _cancelable = true;
            string[] _items;
            EventHandler<DialogClickEventArgs> _itemsHandler;
            readonly Dictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>> _buttons = new Dictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

            public Builder(Context context) : this(context, 0) { }
            public Builder(Context context, int themeResId) { _context = context; _theme = themeResId; }

            public Context Context => _context;
            public Builder SetTitle(string title) { _title = title; return this; }
            public Builder SetTitle(int titleId) { _title = _context.Resources.GetString(titleId); return this; }
            public Builder SetMessage(string message) { _message = message; return this; }
            public Builder SetMessage(int messageId) { _message = _context.Resources.GetString(messageId); return this; }
            public Builder SetCustomTitle(View customTitleView) { _customTitle = customTitleView; return this; }
            public Builder SetView(View view) { _view = view; return this; }
            public Builder SetView(int layoutResId) { _view = LayoutInflater.From(_context).Inflate(layoutResId, null); return this; }
            public Builder SetCancelable(bool cancelable) { _cancelable = cancelable; return this; }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { _items = items; _itemsHandler = handler; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _buttons[ButtonPositive] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _buttons[ButtonNegative] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler); return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(_context.Resources.GetString(textId), handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(_context.Resources.GetString(textId), handler);

            public virtual AlertDialog Create()
            {
                var dialog = new AlertDialog(_context, _theme);
                if (_title != null) dialog.SetTitle(_title);
                dialog.SetMessage(_message);
                dialog.SetCustomTitle(_customTitle);
                dialog.SetView(_view);
                dialog.SetCancelable(_cancelable);
                if (_items != null) dialog.SetItems(_items, _itemsHandler);
                foreach (var b in _buttons) dialog.SetButton(b.Key, b.Value.Key, b.Value.Value);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    /// <summary>Date dialog: its DatePicker is reachable as #datePicker; OK reports the picked date.</summary>
    public class DatePickerDialog : AlertDialog
    {
        readonly EventHandler<DateSetEventArgs> _callback;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : this(context, 0, callBack, year, monthOfYear, dayOfMonth) { }

        public DatePickerDialog(Context context, int theme, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : base(context, theme)
        {
            _callback = callBack;
            DatePicker = new DatePicker(context) { Id = ResourceTable.IdOf("id", "datePicker", true) };
            DatePicker.Init(year, monthOfYear, dayOfMonth);
            SetView(DatePicker);
            // The button captions here are fixed English text. Android takes the captions from its
            // own localized string resources.
            SetButton(ButtonPositive, "OK", (s, e) =>
                _callback?.Invoke(this, new DateSetEventArgs(DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth)));
            SetButton(ButtonNegative, "Cancel", (s, e) => Cancel());
        }

        public DatePicker DatePicker { get; }

        public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth;
                Date = new DateTime(year, monthOfYear + 1, dayOfMonth);
            }
            public DateTime Date { get; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
        }
    }
}
