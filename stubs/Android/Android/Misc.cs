// Stand-in for Mono.Android (not served): Android.Util, Android.Text(.Style), Android.Net(.Http), Android.Preferences.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Java.Lang;

namespace Android.Util
{
    /// <summary>The emulated screen: 1080x1920 px at density 3 (xxhdpi).</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
        public int DensityDpi { get; set; }
        public float Xdpi { get; set; }
        public float Ydpi { get; set; }

        internal static DisplayMetrics Device() => new DisplayMetrics
        {
            WidthPixels = 1080, HeightPixels = 1920, Density = 3f, ScaledDensity = 3f, DensityDpi = 480, Xdpi = 480f, Ydpi = 480f,
        };

        internal void CopyFrom(DisplayMetrics o)
        {
            WidthPixels = o.WidthPixels; HeightPixels = o.HeightPixels; Density = o.Density; ScaledDensity = o.ScaledDensity;
            DensityDpi = o.DensityDpi; Xdpi = o.Xdpi; Ydpi = o.Ydpi;
        }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
    }

    /// <summary>The attributes of one element of a layout file.</summary>
    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeNamespace(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
        int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
        bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
        int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);
        string PositionDescription { get; }
    }

    /// <summary>Log lines go to the host's log (the device prints them to stderr when asked).</summary>
    public static class Log
    {
        public static int Debug(string tag, string msg) => AndroidHost.WriteLog("D", tag, msg);
        public static int Info(string tag, string msg) => AndroidHost.WriteLog("I", tag, msg);
        public static int Warn(string tag, string msg) => AndroidHost.WriteLog("W", tag, msg);
        public static int Error(string tag, string msg) => AndroidHost.WriteLog("E", tag, msg);
        public static int Verbose(string tag, string msg) => AndroidHost.WriteLog("V", tag, msg);
    }
}

namespace Android.Text
{
    public interface ISpanned : ICharSequence
    {
        IReadOnlyList<object> GetSpans();
    }

    public interface IEditable : ISpanned { }

    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
        InclusiveInclusive = 18,
    }

    public class SpannableString : Java.Lang.Object, ISpanned
    {
        readonly string _text;
        readonly List<object> _spans = new List<object>();
        public SpannableString(string text) { _text = text ?? ""; }
        public SpannableString(ICharSequence text) : this(text?.ToString()) { }
        /// <summary>
        /// Only the span object is kept here, and start, end and flags are ignored, so spans carry
        /// no range. Android stores each span with its start, end and flags.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => _spans.Add(what);
        public IReadOnlyList<object> GetSpans() => _spans;
        public int Length() => _text.Length;
        public char CharAt(int index) => _text[index];
        public override string ToString() => _text;
        public IEnumerator<char> GetEnumerator() => _text.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Text being edited (what TextView hands to an ITextWatcher).</summary>
    public class SpannableStringBuilder : SpannableString, IEditable
    {
        public SpannableStringBuilder(string text) : base(text) { }
    }

    public interface ITextWatcher : Android.Runtime.IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(ICharSequence text, int start, int beforeCount, int afterCount)
        {
            Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount;
        }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    /// <summary>Line layout of a TextView: one line per '\n', nothing ellipsized (there is no renderer).</summary>
    public class Layout : Java.Lang.Object
    {
        /// <summary>
        /// Lines are counted only at '\n' here. Text that Android would wrap across several lines
        /// still counts as one line.
        /// </summary>
        internal Layout(string text) { LineCount = (text ?? "").Split('\n').Length; }
        public int LineCount { get; }
        /// <summary>
        /// This always returns 0 in this stub. Android reports how many characters of the line were
        /// replaced by an ellipsis.
        /// </summary>
        public int GetEllipsisCount(int line) => 0;
    }

    public static class Html
    {
        /// <summary>The text of an HTML fragment: tags dropped, line breaks kept, entities decoded.</summary>
        public static ISpanned FromHtml(string source)
        {
            var s = Regex.Replace(source ?? "", @"<\s*br\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<\s*/\s*p\s*>", "\n\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]*>", "");
            // The result carries no spans. Android's Html.fromHtml turns tags such as bold into
            // style spans on the text.
            return new SpannableString(WebUtility.HtmlDecode(s).TrimEnd('\n'));
        }
    }
}

namespace Android.Text.Style
{
    public class AbsoluteSizeSpan : Java.Lang.Object
    {
        public AbsoluteSizeSpan(int size, bool dip) { Size = size; Dip = dip; }
        public int Size { get; }
        public bool Dip { get; }
    }

    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(TypefaceStyle style) { Style = style; }
        public TypefaceStyle Style { get; }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _text;
        Uri(string text) { _text = text ?? ""; }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        /// <summary>Percent-encodes everything but letters, digits and _-!.~'()*.</summary>
        public static string Encode(string s) =>
            s == null ? null : string.Concat(System.Text.Encoding.UTF8.GetBytes(s).Select(b =>
                char.IsAsciiLetterOrDigit((char)b) || "_-!.~'()*".IndexOf((char)b) >= 0 ? ((char)b).ToString() : "%" + b.ToString("X2")));

        public static string Decode(string s) => s == null ? null : System.Uri.UnescapeDataString(s);

        public string Scheme { get { var i = _text.IndexOf(':'); return i > 0 ? _text.Substring(0, i) : null; } }

        System.Uri Absolute => System.Uri.TryCreate(_text, UriKind.Absolute, out var u) ? u : null;

        public string Host => Absolute?.Host;

        public string Path
        {
            get
            {
                var u = Absolute;
                if (u == null) return Scheme == null ? _text.Split('?', '#')[0] : null;
                return u.IsFile ? u.LocalPath : Decode(u.AbsolutePath);
            }
        }

        public IList<string> PathSegments => (Path ?? "").Split('/').Where(p => p.Length > 0).ToList();
        public string LastPathSegment => PathSegments.LastOrDefault();

        public string GetQueryParameter(string key)
        {
            var q = _text.IndexOf('?');
            if (q < 0) return null;
            foreach (var pair in _text.Substring(q + 1).Split('#')[0].Split('&'))
            {
                var kv = pair.Split(new[] { '=' }, 2);
                if (Decode(kv[0]) == key) return kv.Length > 1 ? Decode(kv[1].Replace('+', ' ')) : "";
            }
            return null;
        }

        public override string ToString() => _text;
        public override bool Equals(object obj) => obj is Uri u && u._text == _text;
        public override int GetHashCode() => _text.GetHashCode();
    }

    /// <summary>A parsed mailto: URL.</summary>
    public class MailTo : Java.Lang.Object
    {
        readonly Dictionary<string, string> _headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static bool IsMailTo(string url) => url != null && url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase);

        public static MailTo Parse(string url)
        {
            if (!IsMailTo(url)) throw new FormatException("Not a mailto scheme");
            var body = url.Substring(7);
            var result = new MailTo();
            var q = body.IndexOf('?');
            var to = Uri.Decode(q >= 0 ? body.Substring(0, q) : body);
            if (q >= 0)
            {
                foreach (var pair in body.Substring(q + 1).Split('&'))
                {
                    var kv = pair.Split(new[] { '=' }, 2);
                    result._headers[Uri.Decode(kv[0])] = kv.Length > 1 ? Uri.Decode(kv[1]) : "";
                }
            }
            if (result._headers.TryGetValue("to", out var more) && more.Length > 0) to = to.Length > 0 ? to + ", " + more : more;
            result._headers["to"] = to;
            return result;
        }

        public string To => _headers.TryGetValue("to", out var v) ? v : null;
        public string Subject => _headers.TryGetValue("subject", out var v) ? v : null;
        public string Body => _headers.TryGetValue("body", out var v) ? v : null;
        public string Cc => _headers.TryGetValue("cc", out var v) ? v : null;
    }
}

namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object
    {
        public string Url { get; internal set; }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        /// <summary>The app's default preferences (data/shared_prefs/PACKAGE_preferences.xml).</summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) =>
            context.GetSharedPreferences(AndroidHost.PackageName + "_preferences", FileCreationMode.Private);
    }
}
