// Stand-in for Acr.Settings (not served on NuGet): Settings.Local, a key/value store kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Android.Content;
using Android.Host;
using Android.Preferences;

namespace Acr.Settings
{
    public static class Settings
    {
        public static LocalSettings Local { get; } = new LocalSettings();
    }

    /// <summary>
    /// Values are kept as JSON in one file, written on every change. On Android (the host booted) they live in the
    /// app's default SharedPreferences, as Acr.Settings keeps them there: bool, int, long and string natively, other
    /// types as JSON text, so the app's own SharedPreferences code reads the same keys.
    /// </summary>
    public class LocalSettings
    {
        readonly object _lock = new object();
        Dictionary<string, JToken> _values;
        string _filePath;

        /// <summary>The file that holds the values, in the app's home (private files) folder unless set.</summary>
        public string FilePath
        {
            get { return _filePath ?? (_filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "settings.json")); }
            set { lock (_lock) { _filePath = value; _values = null; } }
        }

        Dictionary<string, JToken> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, JToken>()
                        : new Dictionary<string, JToken>();
                }
                return _values;
            }
        }

        static ISharedPreferences Prefs => AndroidHost.IsBooted ? PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context) : null;

        public T Get<T>(string key, T defaultValue = default(T))
        {
            var prefs = Prefs;
            if (prefs != null)
            {
                object raw;
                if (!prefs.All.TryGetValue(key, out raw) || raw == null) return defaultValue;
                if (raw is T) return (T)raw;
                var text = raw as string;
                if (text != null)
                {
                    try { return JsonConvert.DeserializeObject<T>(text); } catch (JsonException) { }
                }
                return JToken.FromObject(raw).ToObject<T>();
            }
            lock (_lock)
            {
                JToken token;
                if (!Values.TryGetValue(key, out token) || token == null || token.Type == JTokenType.Null)
                    return defaultValue;
                return token.ToObject<T>();
            }
        }

        public bool Set<T>(string key, T value)
        {
            var prefs = Prefs;
            if (prefs != null)
            {
                var editor = prefs.Edit();
                object boxed = value;
                if (boxed == null) editor.Remove(key);
                else if (boxed is bool) editor.PutBoolean(key, (bool)boxed);
                else if (boxed is int) editor.PutInt(key, (int)boxed);
                else if (boxed is long) editor.PutLong(key, (long)boxed);
                else if (boxed is string) editor.PutString(key, (string)boxed);
                else editor.PutString(key, JsonConvert.SerializeObject(value));
                return editor.Commit();
            }
            lock (_lock)
            {
                Values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                Save();
                return true;
            }
        }

        public bool Remove(string key)
        {
            var prefs = Prefs;
            if (prefs != null)
            {
                bool had = prefs.Contains(key);
                prefs.Edit().Remove(key).Commit();
                return had;
            }
            lock (_lock)
            {
                bool removed = Values.Remove(key);
                if (removed) Save();
                return removed;
            }
        }

        public bool Contains(string key)
        {
            var prefs = Prefs;
            if (prefs != null) return prefs.Contains(key);
            lock (_lock) return Values.ContainsKey(key);
        }

        public void Clear()
        {
            var prefs = Prefs;
            if (prefs != null) { prefs.Edit().Clear().Commit(); return; }
            lock (_lock) { Values.Clear(); Save(); }
        }

        void Save()
        {
            var dir = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(_values, Formatting.Indented));
        }
    }
}
