// Stand-in for Mono.Android (not served): Resources read from the app's Resources/values/*.xml, ids from its Resource designer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Host;
using Android.Util;

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        internal Resources() { }

        public DisplayMetrics DisplayMetrics { get; } = DisplayMetrics.Device();
        public Configuration Configuration { get; } = new Configuration();

        public string GetString(int id) => ResourceTable.Text(ResourceTable.Value(id, "string"));

        public string GetString(int id, params Java.Lang.Object[] formatArgs) =>
            JavaFormat.Format(GetString(id), formatArgs.Select(a => (object)Unbox(a)).ToArray());

        public int GetColor(int id) => ResourceTable.ParseColor(ResourceTable.Value(id, "color"));
        /// <summary>
        /// The theme argument is ignored, whereas Android uses it to resolve theme attributes in
        /// color state lists.
        /// </summary>
        public int GetColor(int id, Theme theme) => GetColor(id);

        public float GetDimension(int id) => ResourceTable.ParseDimension(ResourceTable.Value(id, "dimen"), DisplayMetrics);
        /// <summary>
        /// Math.Round rounds halves to even and lets small sizes fall to 0, whereas Android rounds
        /// halves away from zero and turns any nonzero size below one pixel into 1 or -1: 2.5 gives
        /// 2 here and 3 on Android, and 0.3 gives 0 here and 1 there.
        /// </summary>
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));

        /// <summary>The id of a resource by name and type ("drawable", "string", ...); 0 when there is none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (string.IsNullOrEmpty(name)) return 0;
            var slash = name.IndexOf('/');
            if (slash > 0) { defType = name.Substring(0, slash).TrimStart('@'); name = name.Substring(slash + 1); }
            var colon = defType?.IndexOf(':') ?? -1;
            if (colon >= 0) defType = defType.Substring(colon + 1);
            // defPackage is ignored, so the name is looked up in the app's table whatever package
            // is passed.
            return ResourceTable.IdOf(defType, name);
        }

        public string GetResourceEntryName(int id) => ResourceTable.NameOf(id)?.Name ?? throw new NotFoundException("Unable to find resource ID #0x" + id.ToString("x"));

        static object Unbox(Java.Lang.Object o) => o switch
        {
            null => null,
            Java.Lang.Integer i => i.IntValue(),
            Java.Lang.Boolean b => b.BooleanValue(),
            _ => o.ToString(),
        };

        public class Theme : Java.Lang.Object { }
    }

    /// <summary>Java's String.format for the patterns resource strings use (%s, %d, %1$s, %.2f, %%, %n).</summary>
    internal static class JavaFormat
    {
        static readonly Regex Spec = new Regex(@"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([sSdfxXc%n])");

        public static string Format(string format, object[] args)
        {
            if (format == null) return null;
            int next = 0;
            return Spec.Replace(format, m =>
            {
                var conv = m.Groups[5].Value;
                if (conv == "%") return "%";
                if (conv == "n") return "\n";
                var index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                // A missing argument becomes null, so %s gives "null" and %d gives 0, whereas Java
                // throws MissingFormatArgumentException.
                var arg = index < args.Length ? args[index] : null;
                string text;
                switch (conv)
                {
                    case "d": text = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(m.Groups[2].Value.Contains(",") ? "N0" : "D", CultureInfo.InvariantCulture); break;
                    case "f": text = Convert.ToDouble(arg, CultureInfo.InvariantCulture).ToString("F" + (m.Groups[4].Success ? m.Groups[4].Value : "6"), CultureInfo.InvariantCulture); break;
                    // Arguments are widened to long, so a negative int prints all 64 bits: -1
                    // gives ffffffffffffffff here and ffffffff in Java.
                    case "x": text = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString("x"); break;
                    case "X": text = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString("X"); break;
                    case "S": text = (arg?.ToString() ?? "null").ToUpperInvariant(); break;
                    default: text = arg is bool b ? (b ? "true" : "false") : arg?.ToString() ?? "null"; break;
                }
                if (m.Groups[3].Success)
                {
                    var width = int.Parse(m.Groups[3].Value);
                    text = m.Groups[2].Value.Contains("-") ? text.PadRight(width) : text.PadLeft(width, m.Groups[2].Value.Contains("0") ? '0' : ' ');
                }
                return text;
            });
        }
    }
}

namespace Android.Host
{
    /// <summary>Resource names and ids (from the app's designer) and values (from Resources/values/*.xml).</summary>
    public static class ResourceTable
    {
        public sealed class Entry
        {
            public Entry(string kind, string name) { Kind = kind; Name = name; }
            public string Kind { get; }
            public string Name { get; }
            public override string ToString() => "@" + Kind + "/" + Name;
        }

        // kind in layout files -> nested class of the designer
        static readonly Dictionary<string, string> Classes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["id"] = "Id", ["layout"] = "Layout", ["drawable"] = "Drawable", ["mipmap"] = "Mipmap", ["string"] = "String",
            ["color"] = "Color", ["dimen"] = "Dimension", ["anim"] = "Animation", ["style"] = "Style", ["attr"] = "Attribute",
            ["menu"] = "Menu", ["xml"] = "Xml", ["integer"] = "Integer", ["array"] = "Array", ["bool"] = "Boolean",
            ["interpolator"] = "Interpolator",
        };

        static readonly object Gate = new object();
        static Dictionary<string, Dictionary<string, int>> _ids;
        static Dictionary<int, Entry> _names;
        static Dictionary<string, Dictionary<string, string>> _values;
        static int _nextId = 0x7f300000;

        /// <summary>The folder holding layout/, values/, menu/ ... (next to the app assembly).</summary>
        public static string ResourceDir
        {
            get
            {
                var location = AndroidHost.AppAssembly?.Location;
                var dir = string.IsNullOrEmpty(location) ? AppContext.BaseDirectory : Path.GetDirectoryName(location);
                var candidate = Path.Combine(dir, "Resources");
                return Directory.Exists(candidate) ? candidate : Path.Combine(AppContext.BaseDirectory, "Resources");
            }
        }

        internal static void Reset() { lock (Gate) { _ids = null; _names = null; _values = null; } }

        static void EnsureIds()
        {
            if (_ids != null) return;
            var ids = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);
            var names = new Dictionary<int, Entry>();
            var app = AndroidHost.AppAssembly;
            if (app != null)
            {
                var designers = new List<Type>();
                var appResource = Android.Runtime.ResourceIdManager.FindAppResource(app);
                if (appResource != null) designers.Add(appResource);
                foreach (var asm in Android.Runtime.ResourceIdManager.AppAssemblies(app))
                    designers.AddRange(Android.Runtime.ResourceIdManager.SafeTypes(asm).Where(t => t.Name == "Resource" && !t.IsNested && t != appResource && t.Namespace != "Android"));
                foreach (var designer in designers)
                {
                    foreach (var kv in Classes)
                    {
                        var nested = designer.GetNestedType(kv.Value, BindingFlags.Public | BindingFlags.NonPublic);
                        if (nested == null) continue;
                        if (!ids.TryGetValue(kv.Key, out var byName)) ids[kv.Key] = byName = new Dictionary<string, int>(StringComparer.Ordinal);
                        foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                        {
                            if (field.FieldType != typeof(int) || byName.ContainsKey(field.Name)) continue;
                            var value = (int)field.GetValue(null);
                            if (value == 0) continue;
                            byName[field.Name] = value;
                            if (!names.ContainsKey(value)) names[value] = new Entry(kv.Key, field.Name);
                        }
                    }
                }
                // Fields no head designer fills (still 0) get fresh ids, so code and layouts agree on them.
                foreach (var designer in designers)
                {
                    foreach (var kv in Classes)
                    {
                        var nested = designer.GetNestedType(kv.Value, BindingFlags.Public | BindingFlags.NonPublic);
                        if (nested == null) continue;
                        var byName = ids[kv.Key];
                        foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                        {
                            if (field.FieldType != typeof(int) || field.IsLiteral || field.IsInitOnly || (int)field.GetValue(null) != 0) continue;
                            if (!byName.TryGetValue(field.Name, out var value))
                            {
                                value = _nextId++;
                                byName[field.Name] = value;
                                names[value] = new Entry(kv.Key, field.Name);
                            }
                            field.SetValue(null, value);
                        }
                    }
                }
            }
            names[Android.Resource.Id.Home] = new Entry("id", "home");
            _names = names;
            _ids = ids;
        }

        /// <summary>The id for @kind/name; an unknown @+id gets a fresh one. 0 when unknown and not created.</summary>
        public static int IdOf(string kind, string name, bool create = false)
        {
            lock (Gate)
            {
                EnsureIds();
                if (kind == null) return 0;
                if (!_ids.TryGetValue(kind, out var byName)) _ids[kind] = byName = new Dictionary<string, int>(StringComparer.Ordinal);
                if (byName.TryGetValue(name, out var id)) return id;
                // Names also match when only the case differs, unlike Android, whose resource
                // names are case-sensitive.
                var ci = byName.FirstOrDefault(kv => string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase));
                if (ci.Key != null) return ci.Value;
                if (!create) return 0;
                id = _nextId++;
                byName[name] = id;
                _names[id] = new Entry(kind, name);
                return id;
            }
        }

        public static Entry NameOf(int id)
        {
            lock (Gate)
            {
                EnsureIds();
                return _names.TryGetValue(id, out var e) ? e : null;
            }
        }

        /// <summary>Resolves "@kind/name", "@+id/name" or "@android:id/name" to an id (0 for other text).</summary>
        public static int Resolve(string reference)
        {
            if (string.IsNullOrEmpty(reference) || reference[0] != '@') return 0;
            var create = reference.StartsWith("@+", StringComparison.Ordinal);
            var body = reference.TrimStart('@', '+');
            var slash = body.IndexOf('/');
            if (slash < 0) return 0;
            var kind = body.Substring(0, slash);
            var name = body.Substring(slash + 1);
            if (kind.StartsWith("android:", StringComparison.Ordinal))
                return name == "home" ? Android.Resource.Id.Home : 0;
            return IdOf(kind, name, create);
        }

        static void EnsureValues()
        {
            if (_values != null) return;
            var values = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            // Only the unqualified values folder is read, so folders such as values-night or
            // values-de never apply, unlike Android, which picks values by configuration.
            var dir = Path.Combine(ResourceDir, "values");
            if (Directory.Exists(dir))
            {
                foreach (var file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                {
                    foreach (var e in XDocument.Load(file).Root.Elements())
                    {
                        var name = (string)e.Attribute("name");
                        if (name == null) continue;
                        var kind = e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName;
                        if (kind == null) continue;
                        if (!values.TryGetValue(kind, out var byName)) values[kind] = byName = new Dictionary<string, string>(StringComparer.Ordinal);
                        byName[name] = e.Value;
                    }
                }
            }
            _values = values;
        }

        /// <summary>The text of @kind/name from values/*.xml, following @references; null when missing.</summary>
        public static string ValueOf(string kind, string name)
        {
            lock (Gate)
            {
                EnsureValues();
                for (int depth = 0; depth < 10; depth++)
                {
                    if (!_values.TryGetValue(kind, out var byName) || !byName.TryGetValue(name, out var value)) return null;
                    if (!value.StartsWith("@", StringComparison.Ordinal) || value.IndexOf('/') < 0) return value;
                    var body = value.TrimStart('@');
                    kind = body.Substring(0, body.IndexOf('/'));
                    name = body.Substring(body.IndexOf('/') + 1);
                }
                return null;
            }
        }

        internal static string Value(int id, string kind)
        {
            var entry = NameOf(id);
            var value = entry == null ? null : ValueOf(kind, entry.Name);
            if (value == null)
                throw new Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + (entry != null ? " (" + kind + "/" + entry.Name + ")" : ""));
            return value;
        }

        /// <summary>A string resource as shown: quotes dropped, escapes resolved.</summary>
        public static string Text(string raw)
        {
            if (raw == null) return null;
            var s = raw.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    var c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        /// <summary>Text of an attribute value: "@string/x" looked up, anything else as written.</summary>
        public static string ResolveText(string value)
        {
            if (value == null || !value.StartsWith("@string/", StringComparison.Ordinal)) return value;
            return Text(ValueOf("string", value.Substring(8))) ?? value;
        }

        public static int ParseColor(string value)
        {
            value = value?.Trim();
            if (string.IsNullOrEmpty(value)) throw new ArgumentException("Unknown color");
            if (value.StartsWith("@color/", StringComparison.Ordinal)) return ParseColor(ValueOf("color", value.Substring(7)));
            if (value[0] != '#') return Android.Graphics.Color.ParseColor(value).ToArgb();
            var hex = value.Substring(1);
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            if (hex.Length == 6) hex = "FF" + hex;
            return unchecked((int)uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }

        public static float ParseDimension(string value, DisplayMetrics metrics)
        {
            value = value?.Trim() ?? "0";
            if (value.StartsWith("@dimen/", StringComparison.Ordinal)) return ParseDimension(ValueOf("dimen", value.Substring(7)), metrics);
            var m = Regex.Match(value, @"^(-?[\d.]+)\s*([a-z]*)$");
            if (!m.Success) return 0;
            var n = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            switch (m.Groups[2].Value)
            {
                case "dp": case "dip": return n * metrics.Density;
                case "sp": return n * metrics.ScaledDensity;
                case "pt": return n * metrics.Xdpi / 72f;
                case "in": return n * metrics.Xdpi;
                case "mm": return n * metrics.Xdpi / 25.4f;
                default: return n;
            }
        }
    }
}
