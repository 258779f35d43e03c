// Stand-in for Acr.Settings (not served on NuGet): Settings.Local, a key/value store kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Acr.Settings
{
    public static class Settings
    {
        public static LocalSettings Local { get; } = new LocalSettings();
    }

    /// <summary>Values are kept as JSON in one file, written on every change.</summary>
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

        public T Get<T>(string key, T defaultValue = default(T))
        {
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
            lock (_lock)
            {
                Values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                Save();
                return true;
            }
        }

        public bool Remove(string key)
        {
            lock (_lock)
            {
                bool removed = Values.Remove(key);
                if (removed) Save();
                return removed;
            }
        }

        public bool Contains(string key)
        {
            lock (_lock) return Values.ContainsKey(key);
        }

        public void Clear()
        {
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
