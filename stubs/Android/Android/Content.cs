// Stand-in for Mono.Android (not served): Android.Content (Context, Intent, receivers, shared preferences).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.Content
{
    /// <summary>Access to the app's environment; every context of the device shares the one app (AndroidHost).</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string NotificationService = "notification";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string DownloadService = "download";
        public const string WindowService = "window";

        public virtual Context ApplicationContext => AndroidHost.Application;
        public virtual Resources Resources => AndroidHost.Resources;
        public virtual string PackageName => AndroidHost.PackageName;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        public virtual Java.IO.File FilesDir
        {
            get
            {
                var dir = Path.Combine(AndroidHost.DataDir, "files");
                Directory.CreateDirectory(dir);
                return new Java.IO.File(dir);
            }
        }

        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService: return LayoutInflater.ForContext(this);
                // Only an Activity gets a window manager in this stub; on Android any context
                // returns one.
                case WindowService: return this is Activity a ? (Java.Lang.Object)a.WindowManager : null;
                default: return AndroidHost.GetSystemService(name);
            }
        }

        public virtual void StartActivity(Intent intent) => AndroidHost.StartActivity(this, intent, -1);
        public virtual ComponentName StartService(Intent service) => AndroidHost.StartService(service);
        public virtual bool StopService(Intent service) => AndroidHost.StopService(service);
        public virtual void SendBroadcast(Intent intent) => AndroidHost.SendBroadcast(intent);

        /// <summary>
        /// Every permission reads as granted in this stub, unlike Android, which reports whether
        /// the app actually holds it.
        /// </summary>
        public virtual Permission CheckSelfPermission(string permission) => Permission.Granted;

        /// <summary>
        /// The mode is ignored here; each name maps to one shared in-memory instance.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        public Context BaseContext { get; private set; }
        protected internal void AttachBaseContext(Context baseContext) { BaseContext = baseContext; }
    }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
        /// <summary>
        /// The theme resource is ignored in this stub, unlike Android, where it styles views
        /// inflated through this context.
        /// </summary>
        public ContextThemeWrapper(Context baseContext, int themeResId) : base(baseContext) { }
    }

    /// <summary>Names an activity, service or receiver; for the app's own components the .NET type.</summary>
    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string packageName, string className) { PackageName = packageName; ClassName = className; }
        public ComponentName(Context context, Type type) : this(context?.PackageName ?? AndroidHost.PackageName, type.FullName) { Type = type; }
        public string PackageName { get; }
        public string ClassName { get; }
        public Type Type { get; }
        public string FlattenToString() => PackageName + "/" + ClassName;
        public override string ToString() => "ComponentInfo{" + FlattenToString() + "}";
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        ReorderToFront = 0x00020000,
        ClearTask = 0x00008000,
    }

    public partial class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        Bundle _extras;
        readonly List<string> _categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { SetClass(packageContext, type); }
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Type = o.Type; Flags = o.Flags; Component = o.Component; Package = o.Package;
            _categories.AddRange(o._categories);
            if (o._extras != null) _extras = new Bundle(o._extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }
        public string Package { get; set; }
        public ICollection<string> Categories => _categories;

        /// <summary>A copy of the extras, or null when there are none (as on Android).</summary>
        public Bundle Extras => _extras == null || _extras.IsEmpty ? null : new Bundle(_extras);

        Bundle Ensure() => _extras ?? (_extras = new Bundle());

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent SetClass(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); return this; }
        public Intent SetComponent(ComponentName component) { Component = component; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { if (!_categories.Contains(category)) _categories.Add(category); return this; }

        public Intent PutExtra(string name, string value) { Ensure().PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { Ensure().PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { Ensure().PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Ensure().PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { Ensure().PutDouble(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Ensure().PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { Ensure().PutBundle(name, value); return this; }
        public Intent PutExtra(string name, Intent value) { Ensure().PutValue(name, value); return this; }
        public Intent PutExtras(Bundle extras) { Ensure().PutAll(extras); return this; }
        public void RemoveExtra(string name) => _extras?.Remove(name);
        public bool HasExtra(string name) => _extras != null && _extras.ContainsKey(name);

        public string GetStringExtra(string name) => _extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => _extras != null ? _extras.GetInt(name, defaultValue) : defaultValue;
        public long GetLongExtra(string name, long defaultValue) => _extras != null ? _extras.GetLong(name, defaultValue) : defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => _extras != null ? _extras.GetBoolean(name, defaultValue) : defaultValue;
        public string[] GetStringArrayExtra(string name) => _extras?.GetStringArray(name);
        public Bundle GetBundleExtra(string name) => _extras?.GetBundle(name);

        /// <summary>The component that would handle the intent: the app's own one, or a device app for the usual actions.</summary>
        public ComponentName ResolveActivity(PackageManager pm) => AndroidHost.ResolveActivity(this);

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraIntent, target);
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        /// <summary>Same action, data, type, component, package and categories (extras ignored), as Android matches pending intents.</summary>
        public bool FilterEquals(Intent other) =>
            other != null && Action == other.Action && Equals(Data?.ToString(), other.Data?.ToString()) && Type == other.Type
            && Component?.ClassName == other.Component?.ClassName && Package == other.Package
            && _categories.OrderBy(c => c).SequenceEqual(other._categories.OrderBy(c => c));

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add("act=" + Action);
            if (_categories.Count > 0) parts.Add("cat=[" + string.Join(",", _categories) + "]");
            if (Data != null) parts.Add("dat=" + Data);
            if (Type != null) parts.Add("typ=" + Type);
            if (Flags != 0) parts.Add("flg=" + Flags);
            if (Package != null) parts.Add("pkg=" + Package);
            if (Component != null) parts.Add("cmp=" + Component.ClassName);
            if (_extras != null && !_extras.IsEmpty) parts.Add("extras=" + _extras);
            return "Intent { " + string.Join(" ", parts) + " }";
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public interface IDialogInterface
    {
        void Dismiss();
        void Cancel();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        bool Contains(string key);
        IDictionary<string, object> All { get; }
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        void Apply();
        bool Commit();
    }

    /// <summary>Preferences kept in memory and written to data/shared_prefs/NAME.xml (Android's format).</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> All = new Dictionary<string, SharedPreferences>();
        readonly object _gate = new object();
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        readonly string _file;

        public static SharedPreferences Get(string name)
        {
            lock (All)
            {
                var file = Path.Combine(AndroidHost.DataDir, "shared_prefs", name + ".xml");
                if (!All.TryGetValue(file, out var prefs)) All[file] = prefs = new SharedPreferences(file);
                return prefs;
            }
        }

        SharedPreferences(string file)
        {
            _file = file;
            if (!File.Exists(file)) return;
            // Only string, boolean, int and long entries are read; float and string-set entries
            // that Android also writes are dropped.
            foreach (var e in XDocument.Load(file).Root.Elements())
            {
                var key = (string)e.Attribute("name");
                var value = (string)e.Attribute("value");
                switch (e.Name.LocalName)
                {
                    case "string": _values[key] = e.Value; break;
                    case "boolean": _values[key] = value == "true"; break;
                    case "int": _values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
                    case "long": _values[key] = long.Parse(value, CultureInfo.InvariantCulture); break;
                }
            }
        }

        T Read<T>(string key, T defValue) { lock (_gate) return _values.TryGetValue(key, out var v) && v is T t ? t : defValue; }

        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);
        public int GetInt(string key, int defValue) => Read(key, defValue);
        public long GetLong(string key, long defValue) => Read(key, defValue);
        public string GetString(string key, string defValue) => Read(key, defValue);
        public bool Contains(string key) { lock (_gate) return _values.ContainsKey(key); }
        IDictionary<string, object> ISharedPreferences.All { get { lock (_gate) return new Dictionary<string, object>(_values); } }
        public ISharedPreferencesEditor Edit() => new Editor(this);

        void Save()
        {
            XElement root;
            lock (_gate)
            {
                root = new XElement("map", _values.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Value switch
                {
                    string s => new XElement("string", new XAttribute("name", kv.Key), s),
                    bool b => new XElement("boolean", new XAttribute("name", kv.Key), new XAttribute("value", b ? "true" : "false")),
                    int i => new XElement("int", new XAttribute("name", kv.Key), new XAttribute("value", i.ToString(CultureInfo.InvariantCulture))),
                    long l => new XElement("long", new XAttribute("name", kv.Key), new XAttribute("value", l.ToString(CultureInfo.InvariantCulture))),
                    _ => null,
                }));
            }
            lock (All)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_file));
                new XDocument(new XDeclaration("1.0", "utf-8", "yes"), root).Save(_file);
            }
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences _owner;
            readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
            bool _clear;
            static readonly object Removed = new object();

            public Editor(SharedPreferences owner) { _owner = owner; }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutInt(string key, int value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutLong(string key, long value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) { _changes[key] = (object)value ?? Removed; return this; }
            public ISharedPreferencesEditor Remove(string key) { _changes[key] = Removed; return this; }
            public ISharedPreferencesEditor Clear() { _clear = true; return this; }

            /// <summary>
            /// Android's Apply writes to disk in the background; here it writes synchronously
            /// through Commit.
            /// </summary>
            public void Apply() => Commit();

            public bool Commit()
            {
                lock (_owner._gate)
                {
                    if (_clear) _owner._values.Clear();
                    foreach (var kv in _changes)
                    {
                        if (kv.Value == Removed) _owner._values.Remove(kv.Key);
                        else _owner._values[kv.Key] = kv.Value;
                    }
                }
                _owner.Save();
                // Android's Commit returns false when the write fails; here a failed save throws
                // instead, so true is the only result.
                return true;
            }
        }
    }

    /// <summary>Opens content by URI: file paths (file:// or plain) on this machine.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();

        public ParcelFileDescriptor OpenFileDescriptor(Android.Net.Uri uri, string mode)
        {
            var path = uri.Path ?? uri.ToString();
            if (!File.Exists(path)) throw new Java.IO.IOException("No such file: " + uri);
            return new ParcelFileDescriptor(path);
        }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        MetaData = 128,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
        public int VersionCode { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != AndroidHost.PackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = AndroidHost.VersionName, VersionCode = AndroidHost.VersionCode };
        }

        public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);

        /// <summary>The launcher intent of the app: MAIN/LAUNCHER to the MainLauncher activity.</summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            if (packageName != AndroidHost.PackageName) return null;
            var main = AndroidHost.MainLauncherType;
            if (main == null) return null;
            var intent = new Intent(Intent.ActionMain);
            intent.AddCategory(Intent.CategoryLauncher);
            intent.SetClass(AndroidHost.Application, main);
            intent.SetPackage(packageName);
            intent.SetFlags(ActivityFlags.NewTask);
            return intent;
        }
    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
    }

    /// <summary>Colours per view state (pressed, enabled, ...).</summary>
    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors) { States = states; Colors = colors; }
        public int[][] States { get; }
        public int[] Colors { get; }
        public int DefaultColor => Colors.Length > 0 ? Colors[Colors.Length - 1] : 0;
        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
    }
}
