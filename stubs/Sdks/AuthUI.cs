// Stand-in for Xamarin.Auth's Android UI (not served): the sign-in page answers with the token the device was told ("oauth", "oauth_secret").
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;

namespace Xamarin.Auth
{
    public static class AuthenticatorExtensions
    {
        internal const string ExtraKey = "xamarin.auth.key";
        internal static readonly Dictionary<string, Authenticator> Pending = new Dictionary<string, Authenticator>();

        /// <summary>The sign-in page for the authenticator; starting it completes the authenticator.</summary>
        public static Intent GetUI(this Authenticator auth, Context context)
        {
            var key = System.Guid.NewGuid().ToString("N");
            Pending[key] = auth;
            return new Intent(context, typeof(WebAuthenticatorActivity)).PutExtra(ExtraKey, key);
        }
    }

    /// <summary>The provider's sign-in page: signs in with the told token ("oauth", secret "oauth_secret"), or is backed out of when none was told.</summary>
    [Activity(Label = "Sign in")]
    public class WebAuthenticatorActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var key = Intent.GetStringExtra(AuthenticatorExtensions.ExtraKey);
            var auth = AuthenticatorExtensions.Pending[key];
            AuthenticatorExtensions.Pending.Remove(key);
            AndroidHost.Post(() =>
            {
                // The page closes first, so what the app does on completion happens on the screen below.
                Finish();
                var token = AndroidHost.Told("oauth");
                if (token == null)
                {
                    auth.OnCancelled();
                }
                else if (auth is OAuth1Authenticator)
                {
                    auth.OnSucceeded(new Account("", new Dictionary<string, string>
                    {
                        ["oauth_token"] = token,
                        ["oauth_token_secret"] = AndroidHost.Told("oauth_secret") ?? "",
                    }));
                }
                else
                {
                    auth.OnSucceeded(new Account("", new Dictionary<string, string> { ["access_token"] = token }));
                }
            });
        }
    }
}
