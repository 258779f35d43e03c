/*
 * Clears, restores and saves the WebView's cookies, mirrors the result into
 * SharedPreferenceManager, and builds and signs out a Google sign-in client. Below Lollipop,
 * cookie changes go through CookieSyncManager and finish before the method returns; from Lollipop
 * on, RemoveAllCookies is asynchronous, so restoring one domain's cookies is deferred to
 * CookieRestoreCallback. SetCookieByString serves both restore paths. The removal methods empty
 * the saved cookie string, while UpdateCookie and SaveCookies write the portal's current cookies
 * to it.
 */
using Android.Content;
using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common.Apis;
using Android.Util;
using Android.Webkit;
using GarviDor.Core.ViewModels;
using System;

namespace GarviDor.Droid.Utils
{
    public class CookieManagerUtil
    {
        /// <summary>
        /// Read from the settings once, when this class is first used.
        /// </summary>
        public static readonly string ServiceClientID = Core.Utils.SettingsManager.Settings.GoogleSignInClientId_Android;
        public const string TAG = "CookieManagerUtil";


        public static void RemoveCookies(Context context)
        {
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Lollipop)
            {
                CookieSyncManager.CreateInstance(context);
                CookieSyncManager.Instance.StartSync();
                CookieManager instance = CookieManager.Instance;
                instance.RemoveSessionCookie();
                instance.RemoveAllCookie();
                CookieSyncManager.Instance.StopSync();
                CookieSyncManager.Instance.Sync();
            }
            else
            {
                CookieManager.Instance.RemoveAllCookies(null);
                CookieManager.Instance.Flush();
            }
            // Runs at once on both paths, whenever the asynchronous removal actually finishes.
            SharedPreferenceManager.SetCookies(context, string.Empty);
        }

        public static void RemoveCookiesExceptSpecial(Context context, string domain)
        {
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Lollipop)
            {
                CookieSyncManager.CreateInstance(context);
                CookieSyncManager.Instance.StartSync();
                // The domain's cookies are captured before the wipe and written back after it, so
                // only that domain's cookies survive.
                string oldCookies = CookieManager.Instance.GetCookie(domain);
                CookieManager instance = CookieManager.Instance;
                instance.RemoveSessionCookie();
                instance.RemoveAllCookie();
                SetCookieByString(oldCookies, domain);
                CookieSyncManager.Instance.StopSync();
                CookieSyncManager.Instance.Sync();
            }
            else
            {
                // Captured before RemoveAllCookies; setting them before its callback fires could
                // let the pending removal clear them again.
                var oldCookies = CookieManager.Instance.GetCookie(domain);
                // The cookies are restored and flushed in the completion callback of RemoveAllCookies.
                CookieManager.Instance.RemoveAllCookies(new CookieRestoreCallback(oldCookies, domain));
            }
            // Cleared immediately, even though on newer versions the domain's cookies come back
            // later in the callback.
            SharedPreferenceManager.SetCookies(context, string.Empty);
        }

        public static void SetCookieByString(string cookiestring, string domain)
        {
            if (string.IsNullOrWhiteSpace(cookiestring))
                return;
            // GetCookie returns "name=value; name=value" text, so restored cookies carry only a
            // name and value, without expiry or path.
            var cookies = cookiestring.Split(';');
            Log.Warn("Cookie--------BeforeDelete", domain);
            for (var i = 0; i < cookies.Length; i++)
            {
                // Splitting at the first '=' only keeps values that contain '=' whole: " t=a=="
                // gives name " t" and value "a==".
                var keyValue = cookies[i].Split(new[] { '=' }, 2);
                CookieManager.Instance.SetCookie(domain, keyValue[0] + "=" + keyValue[1]);
            }

            Log.Warn("Cookie--------AfterDelete", domain);
        }

        public static GoogleApiClient CreateGoogleApiClient(Context context)
        {
            // Requests the email and an ID token for ServiceClientID; the client is built here but
            // not connected.
            var gso = new GoogleSignInOptions.Builder(GoogleSignInOptions.DefaultSignIn)
                                    .RequestEmail()
                                    .RequestIdToken(ServiceClientID)
                                    .Build();
            return new GoogleApiClient.Builder(context)
                                    .AddApi(Auth.GOOGLE_SIGN_IN_API, gso)
                                    .Build();
        }

        public static void GoogleSignOut(GoogleApiClient googleApiClient, Context context)
        {
            int statusCode = Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(context);
            // Sign-out is skipped when the client is null or Google Play services is unavailable
            // on the device.
            if (googleApiClient != null && statusCode == Android.Gms.Common.ConnectionResult.Success)
            {
                try
                {
                    // Sign-out and revocation are issued one after the other without waiting for
                    // their results; an exception from either is logged at info level and not
                    // rethrown.
                    Auth.GoogleSignInApi.SignOut(googleApiClient);
                    Auth.GoogleSignInApi.RevokeAccess(googleApiClient);
                }
                catch (Exception ex)
                {
                    Log.Info(TAG, ex.Message);
                }
            }
        }

        /// <summary>
        /// Saves the WebView's portal cookies as they are now, e.g. without the session after a
        /// forced logout.
        /// </summary>
        public static void UpdateCookie(Context context)
        {
            // Flushing before the read; a null from GetCookie is saved as an empty string.
            CookieManager.Instance.Flush();
            SharedPreferenceManager.SetCookies(context, CookieManager.Instance.GetCookie("https://www.portal.example/") ?? string.Empty);
        }

        public static void SaveCookies(Context context, BaseDataSyncViewModel viewModel)
        {
            string cookies = CookieManager.Instance.GetCookie("https://www.portal.example/");
            // Nothing is read or saved unless both names appear somewhere in the cookie string.
            if (!string.IsNullOrEmpty(cookies) && cookies.Contains("session_id") && cookies.Contains("AccessToken"))
            {
                var list = cookies.Split(new string[] { ";" }, StringSplitOptions.None);
                for (int i=0;i< list.Length;i++)
                {
                    // Matching is by substring, so an entry such as "old_session_id=x" also
                    // matches, and a later match overwrites an earlier one.
                    if (list[i].Contains("session_id"))
                    {
                        // Takes everything after the first '=': "AccessToken=t=1" gives "t=1".
                        string sessionID = list[i].Substring(list[i].IndexOf("=", StringComparison.CurrentCulture) + 1);
                        viewModel.SessionIDForWEB = sessionID;
                    }

                    if (list[i].Contains("AccessToken"))
                    {
                        string AccessToken = list[i].Substring(list[i].IndexOf("=", StringComparison.CurrentCulture) + 1);
                        viewModel.AccessTokenForWEB = AccessToken;

                    }
                }

                SharedPreferenceManager.SetCookies(context, cookies);
            }
        }

        /// <summary>
        /// Holds the cookies captured before RemoveAllCookies so they can be written back once the
        /// removal reports completion.
        /// </summary>
        private class CookieRestoreCallback : Java.Lang.Object, IValueCallback
        {
            private readonly string cookies;
            private readonly string domain;

            public CookieRestoreCallback(string cookies, string domain)
            {
                this.cookies = cookies;
                this.domain = domain;
            }

            public void OnReceiveValue(Java.Lang.Object value)
            {
                // The removal's result value is ignored; the cookies are restored whatever it
                // reports.
                SetCookieByString(cookies, domain);
                CookieManager.Instance.Flush();
            }
        }
    }
}
