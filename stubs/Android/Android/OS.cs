// Stand-in for Mono.Android (not served): Android.OS (Bundle, Build, Handler, ...).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;

namespace Android.OS
{
    /// <summary>Key/value map carried by intents, fragments and saved state.</summary>
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) PutAll(other); }

        public int Size() => _values.Count;
        public bool IsEmpty => _values.Count == 0;
        public ICollection<string> KeySet() => _values.Keys.ToList();
        public bool ContainsKey(string key) => key != null && _values.ContainsKey(key);
        public void Remove(string key) { if (key != null) _values.Remove(key); }
        public void Clear() => _values.Clear();
        public void PutAll(Bundle other) { foreach (var kv in other._values) _values[kv.Key] = kv.Value; }

        /// <summary>The raw value (boxed .NET value) or null.</summary>
        public object GetValue(string key) => key != null && _values.TryGetValue(key, out var v) ? v : null;
        internal void PutValue(string key, object value) => _values[key] = value;

        public void PutString(string key, string value) => _values[key] = value;
        public void PutInt(string key, int value) => _values[key] = value;
        public void PutLong(string key, long value) => _values[key] = value;
        public void PutBoolean(string key, bool value) => _values[key] = value;
        public void PutDouble(string key, double value) => _values[key] = value;
        public void PutStringArray(string key, string[] value) => _values[key] = value;
        public void PutBundle(string key, Bundle value) => _values[key] = value;

        public string GetString(string key) => GetValue(key) as string;
        public string GetString(string key, string defaultValue) => GetValue(key) as string ?? defaultValue;
        public int GetInt(string key, int defaultValue = 0) => GetValue(key) is int i ? i : defaultValue;
        /// <summary>
        /// An int stored under the key is widened and returned here. Android's getLong gives the
        /// default when the stored value is not a long.
        /// </summary>
        public long GetLong(string key, long defaultValue = 0) => GetValue(key) switch { long l => l, int i => i, _ => defaultValue };
        public bool GetBoolean(string key, bool defaultValue = false) => GetValue(key) is bool b ? b : defaultValue;
        public double GetDouble(string key, double defaultValue = 0) => GetValue(key) is double d ? d : defaultValue;
        public string[] GetStringArray(string key) => GetValue(key) as string[];
        public Bundle GetBundle(string key) => GetValue(key) as Bundle;

        public override string ToString() =>
            "Bundle[{" + string.Join(", ", _values.Select(kv => kv.Key + "=" + (kv.Value is string[] a ? "[" + string.Join(",", a) + "]" : kv.Value))) + "}]";
    }

    public enum BuildVersionCodes
    {
        Kitkat = 19,
        KitkatWatch = 20,
        Lollipop = 21,
        LollipopMr1 = 22,
        M = 23,
        N = 24,
        NMr1 = 25,
        O = 26,
        OMr1 = 27,
        P = 28,
    }

    /// <summary>The emulated device: API 28.</summary>
    public static class Build
    {
        public static string Model => "ConsoleDevice";
        public static string Manufacturer => "Stand-in";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
            public static string Release => "9";
        }
    }

    /// <summary>Posts work to the UI queue drained by the host loop.</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler() { }

        /// <summary>
        /// This always returns true and ignores the thread the handler was created on. Android
        /// posts to the handler's own looper and returns false when that looper is quitting.
        /// </summary>
        public bool Post(Action action) { AndroidHost.Post(action); return true; }
    }

    public static class Environment
    {
        public static string DirectoryDownloads => "Download";

        /// <summary>Shared storage root of the device (under the data dir).</summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(AndroidHost.DataDir, "sdcard"));

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) =>
            new Java.IO.File(System.IO.Path.Combine(ExternalStorageDirectory.Path, type));
    }

    public interface IBinder { }

    public class ParcelFileDescriptor : Java.Lang.Object
    {
        internal ParcelFileDescriptor(string path) { FileDescriptor = new Java.IO.FileDescriptor(path); }
        public Java.IO.FileDescriptor FileDescriptor { get; private set; }
        /// <summary>
        /// The body is empty here, whereas Android's close releases the underlying file descriptor.
        /// </summary>
        public void Close() { }
    }
}
