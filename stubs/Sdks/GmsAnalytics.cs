// Stand-in for Google Analytics (not served): records the hits the app sends; nothing leaves the device.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Android.Gms.Analytics
{
    public class GoogleAnalytics : Java.Lang.Object
    {
        static GoogleAnalytics _instance;

        /// <summary>Every hit sent while not opted out, oldest first (for the device to show).</summary>
        public static readonly List<IDictionary<string, string>> Hits = new List<IDictionary<string, string>>();

        public static GoogleAnalytics GetInstance(Context context) => _instance ?? (_instance = new GoogleAnalytics());

        public bool AppOptOut { get; set; }

        /// <summary>
        /// The resource id is ignored, so the tracker starts with no tracking id or other values;
        /// the library's NewTracker reads them from that XML configuration.
        /// </summary>
        public Tracker NewTracker(int configResId) => new Tracker(this);

        /// <summary>
        /// Does nothing, so no screen hit is sent for the activity even with auto activity tracking
        /// on, unlike the library.
        /// </summary>
        public void ReportActivityStart(Activity activity) { }

        public void ReportActivityStop(Activity activity) { }
    }

    public class Tracker : Java.Lang.Object
    {
        readonly GoogleAnalytics _analytics;
        readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        internal Tracker(GoogleAnalytics analytics) { _analytics = analytics; }

        public bool AutoActivityTracking { get; private set; }

        public void Set(string key, string value) => _values[key] = value;

        public void SetScreenName(string screenName) => Set("&cd", screenName);

        public void EnableAutoActivityTracking(bool enabled) => AutoActivityTracking = enabled;

        /// <summary>The hit's values over the tracker's own (tracking id, screen name).</summary>
        public void Send(IDictionary<string, string> hit)
        {
            if (_analytics.AppOptOut) return;
            var sent = new Dictionary<string, string>(_values);
            foreach (var kv in hit) sent[kv.Key] = kv.Value;
            lock (GoogleAnalytics.Hits) GoogleAnalytics.Hits.Add(sent);
        }
    }
}

namespace Android.Gms.Analytics.HitBuilders
{
    public class HitBuilder
    {
        protected readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        protected HitBuilder(string hitType) { Values["&t"] = hitType; }

        public HitBuilder SetCustomDimension(int index, string dimension)
        {
            Values["&cd" + index] = dimension;
            return this;
        }

        public IDictionary<string, string> Build() => new Dictionary<string, string>(Values);
    }

    public class ScreenViewBuilder : HitBuilder
    {
        public ScreenViewBuilder() : base("screenview") { }
    }

    public class EventBuilder : HitBuilder
    {
        public EventBuilder() : base("event") { }

        public EventBuilder SetCategory(string category) { Values["&ec"] = category; return this; }
        public EventBuilder SetAction(string action) { Values["&ea"] = action; return this; }
        public EventBuilder SetLabel(string label) { Values["&el"] = label; return this; }

        /// <summary>The URL whose campaign values the hit carries.</summary>
        public EventBuilder SetCampaignParamsFromUrl(string url)
        {
            Values["campaignUrl"] = url;
            return this;
        }
    }
}
