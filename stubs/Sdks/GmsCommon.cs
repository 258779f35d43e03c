// Stand-in for Google Play services base (not served): the API client and the availability check of the device (always available).
using System.Collections.Generic;
using Android.Content;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
    }
}

namespace Android.Gms.Common.Apis
{
    public sealed class Api
    {
        public Api(string name) { Name = name; }
        public string Name { get; }
        public override string ToString() => Name;
    }

    public interface IResultCallback
    {
        void OnResult(Java.Lang.Object result);
    }

    public class GoogleApiClient : Java.Lang.Object
    {
        GoogleApiClient(Context context, IDictionary<Api, object> apis)
        {
            Context = context;
            Apis = apis;
        }

        public Context Context { get; }
        public IDictionary<Api, object> Apis { get; }
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Connects at once with no callbacks and no failure, unlike Play services, where Connect
        /// is asynchronous and IsConnected turns true only after it succeeds.
        /// </summary>
        public void Connect() { IsConnected = true; }
        public void Disconnect() { IsConnected = false; }

        public class Builder
        {
            readonly Context _context;
            readonly Dictionary<Api, object> _apis = new Dictionary<Api, object>();

            public Builder(Context context) { _context = context; }

            public Builder AddApi(Api api, object options) { _apis[api] = options; return this; }
            public GoogleApiClient Build() => new GoogleApiClient(_context, _apis);
        }
    }
}
