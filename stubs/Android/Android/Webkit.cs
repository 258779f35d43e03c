// Stand-in for Mono.Android (not served): Android.Webkit. A WebView records its URL and history and calls its clients; pages are not fetched or run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Net.Http;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Webkit
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute { }

    public interface IValueCallback : IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public interface IWebResourceRequest : IJavaObject
    {
        Android.Net.Uri Url { get; }
        bool IsForMainFrame { get; }
        string Method { get; }
    }

    public enum ClientError
    {
        Unknown = -1,
        HostLookup = -2,
        Connect = -6,
        Timeout = -8,
    }

    public class WebResourceError : Java.Lang.Object
    {
        public WebResourceError(ClientError errorCode, string description) { ErrorCode = errorCode; Description = description; }
        public ClientError ErrorCode { get; }
        public string Description { get; }
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, Stream data) { MimeType = mimeType; Encoding = encoding; Data = data; }
        public string MimeType { get; }
        public string Encoding { get; }
        public Stream Data { get; }
        public int StatusCode { get; internal set; } = 200;
    }

    /// <summary>
    /// Proceed and Cancel do nothing in this stub; on Android, Proceed resumes the load held up by
    /// the SSL error and Cancel abandons it.
    /// </summary>
    public class SslErrorHandler : Java.Lang.Object
    {
        public void Proceed() { }
        public void Cancel() { }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnLoadResource(WebView view, string url) { }
        public virtual void DoUpdateVisitedHistory(WebView view, string url, bool isReload) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
        public virtual void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl) { }
        public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse) { }
        public virtual void OnReceivedLoginRequest(WebView view, string realm, string account, string args) { }
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error) => handler.Cancel();
    }

    public static class GeolocationPermissions
    {
        public interface ICallback : IJavaObject
        {
            void Invoke(string origin, bool allow, bool retain);
        }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams) => false;
        public virtual void OnGeolocationPermissionsShowPrompt(string origin, GeolocationPermissions.ICallback callback) { }
        public virtual void OnProgressChanged(WebView view, int newProgress) { }
        public virtual void OnReceivedTitle(WebView view, string title) { }

        public abstract class FileChooserParams : Java.Lang.Object
        {
            public abstract string[] GetAcceptTypes();
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool AllowContentAccess { get; set; } = true;
        public bool AllowFileAccess { get; set; } = true;
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; } = true;
        public bool DomStorageEnabled { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool JavaScriptEnabled { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        /// <summary>
        /// This is a fixed string in this stub. On Android the default agent is built by the
        /// device's WebView, so it differs from device to device.
        /// </summary>
        public string UserAgentString { get; set; } = "Mozilla/5.0 (Linux; Android 9; ConsoleDevice) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/70.0 Mobile Safari/537.36";
        public bool SupportZoom { get; private set; } = true;
        public LayoutAlgorithm Algorithm { get; private set; }
        public void SetSupportZoom(bool support) => SupportZoom = support;
        public void SetLayoutAlgorithm(LayoutAlgorithm l) => Algorithm = l;

        public sealed class LayoutAlgorithm : Java.Lang.Object
        {
            LayoutAlgorithm(string name) { Name = name; }
            public string Name { get; }
            public static readonly LayoutAlgorithm Normal = new LayoutAlgorithm("NORMAL");
            public static readonly LayoutAlgorithm NarrowColumns = new LayoutAlgorithm("NARROW_COLUMNS");
            public static readonly LayoutAlgorithm SingleColumn = new LayoutAlgorithm("SINGLE_COLUMN");
            public override string ToString() => Name;
        }
    }

    /// <summary>
    /// Keeps the URL and history. Loading a URL (or HTML) calls OnPageStarted/OnPageFinished on the UI queue.
    /// A link the page follows (AndroidHost.FollowLink) goes through ShouldOverrideUrlLoading first.
    /// JavaScript is recorded, not run; objects added with AddJavascriptInterface can be called by the device.
    /// </summary>
    public class WebView : AbsoluteLayout
    {
        readonly List<string> _history = new List<string>();
        readonly Dictionary<string, Java.Lang.Object> _interfaces = new Dictionary<string, Java.Lang.Object>();
        readonly List<string> _scripts = new List<string>();
        int _index = -1;
        int _loadGeneration;

        public WebView(Context context) : base(context) { Focusable = true; }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = true; }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { Focusable = true; }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(null) { }

        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient { get; private set; }
        public WebChromeClient WebChromeClient { get; private set; }
        public string Url => _index >= 0 ? _history[_index] : null;
        public string OriginalUrl => Url;
        public string Title { get; private set; }
        public bool IsDestroyed { get; private set; }
        public bool IsPaused { get; private set; }
        /// <summary>HTML given to LoadData/LoadDataWithBaseURL for the current page (null for URL loads).</summary>
        public string Html { get; private set; }
        public IReadOnlyList<string> Scripts => _scripts;
        public IReadOnlyDictionary<string, Java.Lang.Object> JavascriptInterfaces => _interfaces;

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;
        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => _interfaces[interfaceName] = obj;
        public void RemoveJavascriptInterface(string interfaceName) => _interfaces.Remove(interfaceName);

        public virtual void LoadUrl(string url)
        {
            if (url == null) return;
            if (url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
            {
                _scripts.Add(url.Substring("javascript:".Length));
                return;
            }
            Navigate(url, null);
        }

        /// <summary>
        /// The extra headers are dropped here, while Android sends them with the request.
        /// </summary>
        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => LoadUrl(url);

        /// <summary>
        /// The encoding argument is ignored. Data passed with "base64" is stored in Html and
        /// searched for a title without being decoded, whereas Android decodes it before showing
        /// the page.
        /// </summary>
        public void LoadData(string data, string mimeType, string encoding) => Navigate("data:" + mimeType + "," + Abbrev(data), data);

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) =>
            Navigate(historyUrl ?? baseUrl ?? "about:blank", data);

        static string Abbrev(string s) => s == null ? "" : s.Length <= 40 ? s : s.Substring(0, 40) + "...";

        void Navigate(string url, string html)
        {
            if (_index < _history.Count - 1) _history.RemoveRange(_index + 1, _history.Count - _index - 1);
            _history.Add(url);
            _index = _history.Count - 1;
            Html = html;
            Title = html != null ? TitleOf(html) : url;
            StartLoad(url, false);
        }

        static string TitleOf(string html)
        {
            var start = html.IndexOf("<title>", StringComparison.OrdinalIgnoreCase);
            var end = html.IndexOf("</title>", StringComparison.OrdinalIgnoreCase);
            return start >= 0 && end > start ? System.Net.WebUtility.HtmlDecode(html.Substring(start + 7, end - start - 7)).Trim() : null;
        }

        void StartLoad(string url, bool isReload)
        {
            var generation = ++_loadGeneration;
            AndroidHost.Post(() =>
            {
                if (generation != _loadGeneration || IsDestroyed) return;
                WebViewClient?.OnPageStarted(this, url, null);
                WebViewClient?.DoUpdateVisitedHistory(this, url, isReload);
                WebChromeClient?.OnProgressChanged(this, 100);
                if (Title != null) WebChromeClient?.OnReceivedTitle(this, Title);
                if (generation != _loadGeneration || IsDestroyed) return;
                WebViewClient?.OnPageFinished(this, url);
            });
        }

        /// <summary>What a link or redirect in the page does: asks the client, then loads unless it took over.</summary>
        public void FollowLink(string url)
        {
            var handled = WebViewClient != null ? WebViewClient.ShouldOverrideUrlLoading(this, url) : false;
            if (!handled) LoadUrl(url);
        }

        public void StopLoading() => _loadGeneration++;
        public void Reload() { if (Url != null) StartLoad(Url, true); }
        public bool CanGoBack() => _index > 0;
        public bool CanGoForward() => _index < _history.Count - 1;

        public void GoBack()
        {
            if (!CanGoBack()) return;
            _index--;
            Html = null;
            Title = Url;
            StartLoad(Url, false);
        }

        public void ClearHistory()
        {
            var current = Url;
            _history.Clear();
            _index = -1;
            if (current != null) { _history.Add(current); _index = 0; }
        }

        /// <summary>
        /// This does nothing in this stub. Android empties the WebView's resource cache, and also
        /// its disk files when includeDiskFiles is true.
        /// </summary>
        public void ClearCache(bool includeDiskFiles) { }
        public void OnPause() => IsPaused = true;
        public void OnResume() => IsPaused = false;
        public void Destroy() { IsDestroyed = true; _loadGeneration++; }

        /// <summary>Recorded; the callback gets "null" (no script engine here).</summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            _scripts.Add(script);
            if (resultCallback != null) AndroidHost.Post(() => resultCallback.OnReceiveValue(new Java.Lang.String("null")));
        }

        /// <summary>
        /// Calls a method of an object added with AddJavascriptInterface, as page script would ("NAME.Method").
        /// The method is found by its [Export] name or its own name; string arguments are converted to its parameter types.
        /// Like Android, the call runs on a background thread (the device waits for it).
        /// </summary>
        public object CallJavascriptInterface(string name, string method, params string[] args)
        {
            if (!_interfaces.TryGetValue(name, out var target)) throw new ArgumentException("No JavaScript interface named " + name);
            var candidates = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => (m.GetCustomAttribute<Java.Interop.ExportAttribute>()?.Name ?? m.Name) == method
                            && (m.GetCustomAttribute<JavascriptInterfaceAttribute>() != null || m.GetCustomAttribute<Java.Interop.ExportAttribute>() != null))
                .ToList();
            var chosen = candidates.FirstOrDefault(m => m.GetParameters().Length == args.Length)
                ?? throw new ArgumentException("No @JavascriptInterface method " + name + "." + method + " taking " + args.Length + " argument(s)");
            var values = chosen.GetParameters().Select((p, i) => ConvertArg(args[i], p.ParameterType)).ToArray();
            object result = null;
            System.Threading.Tasks.Task.Run(() => result = chosen.Invoke(target, values)).GetAwaiter().GetResult();
            return result;
        }

        static object ConvertArg(string value, Type type)
        {
            if (type == typeof(string)) return value;
            if (type == typeof(Java.Lang.String)) return value == null ? null : new Java.Lang.String(value);
            if (type == typeof(int)) return int.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(long)) return long.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(double)) return double.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(float)) return float.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(bool)) return bool.Parse(value);
            if (value == null || value == "null") return null;
            throw new ArgumentException("Cannot pass '" + value + "' as " + type.Name);
        }
    }

    /// <summary>Cookies per URL (domain and path matched), kept in data/cookies.json.</summary>
    public class CookieManager : Java.Lang.Object
    {
        sealed class Cookie
        {
            public string Name { get; set; }
            public string Value { get; set; }
            public string Domain { get; set; }
            public string Path { get; set; }
            public bool HostOnly { get; set; }
            public DateTime? Expires { get; set; }
        }

        static CookieManager _instance;
        readonly List<Cookie> _cookies = new List<Cookie>();
        readonly object _gate = new object();
        string _file;

        public static CookieManager Instance
        {
            get
            {
                if (_instance == null || _instance._file != CookieFile) _instance = new CookieManager();
                return _instance;
            }
        }

        static string CookieFile => AndroidHost.DataDir == null ? null : System.IO.Path.Combine(AndroidHost.DataDir, "cookies.json");

        CookieManager()
        {
            _file = CookieFile;
            if (_file != null && File.Exists(_file))
                _cookies.AddRange(JsonSerializer.Deserialize<List<Cookie>>(File.ReadAllText(_file)) ?? new List<Cookie>());
        }

        /// <summary>
        /// AcceptCookie always answers true and SetAcceptCookie ignores its argument, so SetCookie
        /// still stores cookies after SetAcceptCookie(false). Android stops accepting cookies once
        /// that call is made.
        /// </summary>
        public bool AcceptCookie() => true;
        public void SetAcceptCookie(bool accept) { }
        public bool HasCookies() { lock (_gate) return _cookies.Count > 0; }

        /// <summary>Stores a Set-Cookie style value ("name=value; path=/; domain=..; expires=..; max-age=..") for the URL.</summary>
        public void SetCookie(string url, string value)
        {
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(value)) return;
            var uri = ToUri(url);
            if (uri == null) return;
            var parts = value.Split(';');
            var nv = parts[0].Split(new[] { '=' }, 2);
            var cookie = new Cookie { Name = nv[0].Trim(), Value = nv.Length > 1 ? nv[1].Trim() : "", Domain = uri.Host.ToLowerInvariant(), Path = "/", HostOnly = true };
            foreach (var attr in parts.Skip(1))
            {
                var kv = attr.Split(new[] { '=' }, 2);
                var key = kv[0].Trim().ToLowerInvariant();
                var v = kv.Length > 1 ? kv[1].Trim() : "";
                switch (key)
                {
                    case "domain": if (v.Length > 0) { cookie.Domain = v.TrimStart('.').ToLowerInvariant(); cookie.HostOnly = false; } break;
                    case "path": if (v.StartsWith("/")) cookie.Path = v; break;
                    case "expires": if (DateTime.TryParse(v, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var e)) cookie.Expires = e; break;
                    case "max-age": if (long.TryParse(v, out var s)) cookie.Expires = AndroidHost.Now.ToUniversalTime().AddSeconds(s); break;
                }
            }
            lock (_gate)
            {
                _cookies.RemoveAll(c => c.Name == cookie.Name && c.Domain == cookie.Domain && c.Path == cookie.Path);
                if (cookie.Expires == null || cookie.Expires > AndroidHost.Now.ToUniversalTime()) _cookies.Add(cookie);
            }
            Save();
        }

        public void SetCookie(string url, string value, IValueCallback callback)
        {
            SetCookie(url, value);
            if (callback != null) AndroidHost.Post(() => callback.OnReceiveValue(Java.Lang.Boolean.True));
        }

        /// <summary>"name=value; name2=value2" for the cookies that apply to the URL, or null.</summary>
        public string GetCookie(string url)
        {
            var uri = ToUri(url);
            if (uri == null) return null;
            var host = uri.Host.ToLowerInvariant();
            var path = string.IsNullOrEmpty(uri.AbsolutePath) ? "/" : uri.AbsolutePath;
            var now = AndroidHost.Now.ToUniversalTime();
            List<Cookie> matching;
            lock (_gate)
            {
                matching = _cookies.Where(c => (c.Expires == null || c.Expires > now)
                        && (c.HostOnly ? host == c.Domain : host == c.Domain || host.EndsWith("." + c.Domain, StringComparison.Ordinal))
                        && (path == c.Path || path.StartsWith(c.Path.EndsWith("/") ? c.Path : c.Path + "/", StringComparison.Ordinal)))
                    .OrderByDescending(c => c.Path.Length).ToList();
            }
            return matching.Count == 0 ? null : string.Join("; ", matching.Select(c => c.Name + "=" + c.Value));
        }

        static Uri ToUri(string url)
        {
            if (Uri.TryCreate(url, UriKind.Absolute, out var u) && !string.IsNullOrEmpty(u.Host)) return u;
            return Uri.TryCreate("http://" + url, UriKind.Absolute, out u) ? u : null;
        }

        public void RemoveAllCookie() { lock (_gate) _cookies.Clear(); Save(); }
        public void RemoveAllCookies(IValueCallback callback)
        {
            RemoveAllCookie();
            if (callback != null) AndroidHost.Post(() => callback.OnReceiveValue(Java.Lang.Boolean.True));
        }
        public void RemoveSessionCookie() { lock (_gate) _cookies.RemoveAll(c => c.Expires == null); Save(); }
        public void RemoveSessionCookies(IValueCallback callback)
        {
            RemoveSessionCookie();
            if (callback != null) AndroidHost.Post(() => callback.OnReceiveValue(Java.Lang.Boolean.True));
        }
        public void Flush() => Save();

        void Save()
        {
            if (_file == null) return;
            string json;
            lock (_gate) json = JsonSerializer.Serialize(_cookies);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_file));
            File.WriteAllText(_file, json);
        }
    }

    /// <summary>The pre-21 sync helper: the cookie store is always in sync here.</summary>
    public class CookieSyncManager : Java.Lang.Object
    {
        static CookieSyncManager _instance;
        /// <summary>
        /// Android throws IllegalStateException with this message. This stub throws the base
        /// Java.Lang.Exception, so a catch written for IllegalStateException does not see it.
        /// </summary>
        public static CookieSyncManager Instance => _instance ?? throw new Java.Lang.Exception("CookieSyncManager::createInstance() needs to be called before CookieSyncManager::getInstance()");
        public static CookieSyncManager CreateInstance(Context context) => _instance ?? (_instance = new CookieSyncManager());
        public void StartSync() { }
        public void StopSync() { }
        public void Sync() => CookieManager.Instance.Flush();
    }
}
