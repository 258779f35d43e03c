// Stand-in-only "OS" of the Android host stand-in: boots the app, runs activities/services/receivers, the UI queue, clock and alarms.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Host
{
    /// <summary>
    /// The device's operating system. Single UI thread (the one that calls Boot): everything that Android runs on the
    /// main looper is queued with Post and run by RunPending/Settle.
    /// </summary>
    public static partial class AndroidHost
    {
        static readonly object Gate = new object();
        static readonly ConcurrentQueue<Action> Queue = new ConcurrentQueue<Action>();
        static readonly AutoResetEvent Posted = new AutoResetEvent(false);
        static readonly ConcurrentDictionary<string, string> TellStore = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static int _uiThreadId = -1;
        static TimeSpan _clockOffset;
        static bool _layoutRequested;
        static UiContext _syncContext;

        static readonly List<Activity> Stack = new List<Activity>();
        static readonly Dictionary<Type, Service> RunningServices = new Dictionary<Type, Service>();
        static int _startId;
        static List<Type> _componentTypes;

        // ---------------- boot ----------------

        /// <summary>The head assembly (its Resource designer and components).</summary>
        public static Assembly AppAssembly { get; private set; }
        /// <summary>Where the app's files, preferences, databases and cookies live.</summary>
        public static string DataDir { get; private set; }
        public static Application Application { get; private set; }
        public static Resources Resources { get; private set; }
        public static string PackageName { get; private set; }
        public static string VersionName { get; private set; }
        public static int VersionCode { get; private set; }
        public static bool IsBooted => Application != null;

        /// <summary>Where Log lines also go (null: kept in memory only).</summary>
        public static TextWriter LogWriter { get; set; }

        /// <summary>
        /// Starts the device for an app: sets the UI thread (the caller's), copies resource ids into the libraries'
        /// Resource classes, creates the Application (the app's own subclass if it has one) and calls its OnCreate.
        /// </summary>
        public static void Boot(Assembly appAssembly, string dataDir)
        {
            AppAssembly = appAssembly ?? throw new ArgumentNullException(nameof(appAssembly));
            ResetState();
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(DataDir);
            // As on a device, HOME is the app's private files folder (libraries keep their files there).
            System.Environment.SetEnvironmentVariable("HOME", Directory.CreateDirectory(Path.Combine(DataDir, "files")).FullName);
            _uiThreadId = System.Environment.CurrentManagedThreadId;
            Network.Watch();
            _syncContext = new UiContext();
            SynchronizationContext.SetSynchronizationContext(_syncContext);
            _componentTypes = null;
            ReadManifest();
            Resources = new Resources();
            Android.Runtime.ResourceIdManager.UpdateIdValues();
            ResourceTable.Reset();

            var appType = ComponentTypes().Where(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract)
                .OrderByDescending(t => t.GetCustomAttribute<ApplicationAttribute>() != null).ThenByDescending(t => t.Assembly == appAssembly)
                .FirstOrDefault();
            var app = appType == null ? new Application() : Construct<Application>(appType);
            Application = app;
            app.OnCreate();
            RunPending();
        }

        static void ReadManifest()
        {
            // The head's manifest: embedded in its assembly (both heads can then share one output folder), else a file beside it.
            XElement root = null;
            var embedded = AppAssembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("AndroidManifest.xml", StringComparison.OrdinalIgnoreCase));
            if (embedded != null)
                using (var stream = AppAssembly.GetManifestResourceStream(embedded)) root = XDocument.Load(stream).Root;
            else
            {
                var dir = string.IsNullOrEmpty(AppAssembly.Location) ? AppContext.BaseDirectory : Path.GetDirectoryName(AppAssembly.Location);
                var file = new[] { Path.Combine(dir, "AndroidManifest.xml"), Path.Combine(dir, "Properties", "AndroidManifest.xml") }.FirstOrDefault(File.Exists);
                if (file != null) root = XDocument.Load(file).Root;
            }
            XNamespace a = LayoutInflater.AndroidNs;
            PackageName = (string)root?.Attribute("package") ?? AppAssembly.GetName().Name.ToLowerInvariant();
            VersionName = (string)root?.Attribute(a + "versionName")
                ?? AppAssembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion?.Split('+')[0]
                ?? AppAssembly.GetName().Version?.ToString(3) ?? "1.0";
            VersionCode = int.TryParse((string)root?.Attribute(a + "versionCode"), out var code) ? code : 1;
        }

        /// <summary>Types of the app and the (non-framework) assemblies it references.</summary>
        internal static List<Type> ComponentTypes()
        {
            if (_componentTypes != null) return _componentTypes;
            var assemblies = Android.Runtime.ResourceIdManager.AppAssemblies(AppAssembly);
            return _componentTypes = assemblies.SelectMany(Android.Runtime.ResourceIdManager.SafeTypes).Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition).ToList();
        }

        static T Construct<T>(Type type) where T : class
        {
            var plain = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (plain != null) return (T)plain.Invoke(null);
            var jni = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null);
            if (jni != null) return (T)jni.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer });
            throw new MissingMethodException("No default constructor for " + type.FullName);
        }

        /// <summary>The [Activity(MainLauncher = true)] activity of the app.</summary>
        public static Type MainLauncherType =>
            ComponentTypes().Where(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                .OrderByDescending(t => t.Assembly == AppAssembly).FirstOrDefault();

        /// <summary>Starts the app as the launcher does (MAIN/LAUNCHER to the MainLauncher activity, new task) and settles.</summary>
        public static Activity Launch(Intent intent = null)
        {
            if (intent == null)
            {
                var main = MainLauncherType ?? throw new InvalidOperationException("No [Activity(MainLauncher = true)] in " + AppAssembly.GetName().Name + " or the assemblies it references");
                intent = new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).SetClass(Application, main).SetFlags(ActivityFlags.NewTask);
            }
            StartActivity(Application, intent, -1);
            Settle();
            return TopActivity;
        }

        // ---------------- UI thread and queue ----------------

        public static bool IsUiThread => System.Environment.CurrentManagedThreadId == _uiThreadId;

        /// <summary>Queues work for the UI thread (Handler.Post, RunOnUiThread from other threads, async continuations).</summary>
        public static void Post(Action action)
        {
            if (action == null) return;
            Queue.Enqueue(action);
            Posted.Set();
        }

        internal static void RequestLayout() => _layoutRequested = true;

        /// <summary>Runs everything queued (and what that queues), then a layout pass. Returns how many actions ran.</summary>
        public static int RunPending()
        {
            if (_uiThreadId == -1) _uiThreadId = System.Environment.CurrentManagedThreadId;
            var ran = 0;
            for (int rounds = 0; rounds < 1000; rounds++)
            {
                var any = false;
                while (Queue.TryDequeue(out var action))
                {
                    any = true;
                    ran++;
                    Run(action);
                }
                if (_layoutRequested || any)
                {
                    _layoutRequested = false;
                    LayoutPass();
                }
                if (Queue.IsEmpty && !_layoutRequested) break;
            }
            return ran;
        }

        static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { ReportCrash(e); }
        }

        /// <summary>
        /// Runs the queue until the app is idle: nothing queued and nothing posted for a quiet period (longer while
        /// async-void work started on the UI thread is still running, and longer than the app's own 2 s waits, such as
        /// the splash image's), at most maxWait.
        /// </summary>
        public static void Settle(int quietMs = 300, int busyQuietMs = 5000, int maxWaitMs = 30000)
        {
            var start = DateTime.UtcNow;
            while (true)
            {
                RunPending();
                var quiet = _syncContext != null && _syncContext.Outstanding > 0 ? busyQuietMs : quietMs;
                var left = maxWaitMs - (int)(DateTime.UtcNow - start).TotalMilliseconds;
                if (left <= 0) return;
                if (!Posted.WaitOne(Math.Min(quiet, left)) && Queue.IsEmpty && Network.InFlight == 0) return;
            }
        }

        /// <summary>The phone's network activity: HTTP requests in flight (from the HTTP stack's diagnostics), so
        /// Settle waits for answers the app is still expecting.</summary>
        static class Network
        {
            static int _inFlight;
            public static int InFlight => Volatile.Read(ref _inFlight);

            static Network()
            {
                System.Diagnostics.DiagnosticListener.AllListeners.Subscribe(new Observer<System.Diagnostics.DiagnosticListener>(listener =>
                {
                    if (listener.Name != "HttpHandlerDiagnosticListener") return;
                    listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
                    {
                        if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref _inFlight);
                        else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref _inFlight);
                    }), (name, a, b) => name.StartsWith("System.Net.Http.HttpRequestOut", StringComparison.Ordinal));
                }));
            }

            public static void Watch() { }
        }

        sealed class Observer<T> : IObserver<T>
        {
            readonly Action<T> _next;
            public Observer(Action<T> next) { _next = next; }
            public void OnNext(T value) => _next(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }

        /// <summary>Builds adapter item views, then tells the view tree observers of every window a layout happened.</summary>
        static void LayoutPass()
        {
            foreach (var window in Windows().ToList())
            {
                foreach (var v in window.DecorView.Walk().ToList())
                {
                    if (v is AdapterView av) Run(av.LayoutItems);
                    else if (v is Android.Support.V7.Widget.RecyclerView rv) Run(rv.LayoutItems);
                }
            }
            foreach (var window in Windows().ToList())
            {
                var observer = window.DecorView.ViewTreeObserver;
                Run(observer.DispatchOnGlobalLayout);
                Run(() => observer.DispatchOnPreDraw());
            }
        }

        /// <summary>The windows on screen: the top activity's, then its dialogs and popups.</summary>
        static IEnumerable<Window> Windows()
        {
            var top = TopActivity;
            if (top != null && !(top is OutsideActivity)) yield return top.Window;
            foreach (var d in ShowingDialogs) yield return d.Window;
            foreach (var p in ShowingPopups) if (p.Window != null) yield return p.Window;
        }

        /// <summary>Posts async continuations of the UI thread back to the queue; counts running async-void work.</summary>
        sealed class UiContext : SynchronizationContext
        {
            int _outstanding;
            public int Outstanding => Volatile.Read(ref _outstanding);
            public override void Post(SendOrPostCallback d, object state) => AndroidHost.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsUiThread) d(state);
                else
                {
                    using (var done = new ManualResetEventSlim())
                    {
                        AndroidHost.Post(() => { try { d(state); } finally { done.Set(); } });
                        done.Wait();
                    }
                }
            }
            public override void OperationStarted() => Interlocked.Increment(ref _outstanding);
            public override void OperationCompleted() => Interlocked.Decrement(ref _outstanding);
            public override SynchronizationContext CreateCopy() => this;
        }

        // ---------------- clock ----------------

        /// <summary>The device clock (real time plus what AdvanceClock added).</summary>
        public static DateTime Now => DateTime.Now + _clockOffset;
        public static long CurrentTimeMillis => (long)(DateTime.UtcNow + _clockOffset - DateTime.UnixEpoch).TotalMilliseconds;

        /// <summary>Moves the device clock forward and sends the alarms that became due (in time order).</summary>
        public static void AdvanceClock(TimeSpan by)
        {
            if (by < TimeSpan.Zero) throw new ArgumentOutOfRangeException(nameof(by));
            _clockOffset += by;
            FireDueAlarms();
        }

        // ---------------- told ----------------

        /// <summary>Tells the device something the outside world decides (sign-in account, scanned text, ...).</summary>
        public static void Tell(string key, string value)
        {
            if (value == null) TellStore.TryRemove(key, out _);
            else TellStore[key] = value;
        }

        /// <summary>What the device was told under the key, or null.</summary>
        public static string Told(string key) => TellStore.TryGetValue(key, out var v) ? v : null;

        /// <summary>Forgets a told value (for answers that are used once).</summary>
        public static void Forget(string key) => TellStore.TryRemove(key, out _);

        // ---------------- system services ----------------

        internal static Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case Context.AlarmService: return AlarmManager.Instance;
                case Context.NotificationService: return NotificationManager.Instance;
                case Context.InputMethodService: return InputMethodManager.Instance;
                case Context.DownloadService: return DownloadManager.Instance;
                default: return null;
            }
        }

        // ---------------- crashes and log ----------------

        static readonly List<string> Crashes = new List<string>();
        static readonly List<string> LogLines = new List<string>();

        /// <summary>Exceptions the app threw on the UI thread (the device keeps running and shows them).</summary>
        public static IReadOnlyList<string> CrashLog { get { lock (Crashes) return Crashes.ToList(); } }

        internal static void ReportCrash(Exception e)
        {
            if (e is TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
            var text = e.GetType().FullName + ": " + e.Message;
            lock (Crashes) Crashes.Add(text);
            WriteLog("E", "AndroidRuntime", "FATAL EXCEPTION: " + e);
        }

        public static IReadOnlyList<string> Log { get { lock (LogLines) return LogLines.ToList(); } }

        internal static int WriteLog(string level, string tag, string msg)
        {
            var line = level + "/" + tag + ": " + msg;
            lock (LogLines)
            {
                LogLines.Add(line);
                if (LogLines.Count > 5000) LogLines.RemoveRange(0, 1000);
            }
            LogWriter?.WriteLine(line);
            return line.Length;
        }
    }
}
