// Stand-in for Google Play services auth (not served): Google sign-in answers with the account the device was told ("google").
using Android.App;
using Android.Content;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common.Apis;
using Android.Host;
using Android.OS;

namespace Android.Gms.Auth.Api
{
    public static class Auth
    {
        public static readonly Common.Apis.Api GOOGLE_SIGN_IN_API = new Common.Apis.Api("Auth.GOOGLE_SIGN_IN_API");

        public static readonly IGoogleSignInApi GoogleSignInApi = new GoogleSignInApi();
    }
}

namespace Android.Gms.Auth.Api.SignIn
{
    public interface IGoogleSignInApi
    {
        Intent GetSignInIntent(GoogleApiClient client);
        GoogleSignInResult GetSignInResultFromIntent(Intent data);
        void SignOut(GoogleApiClient client);
        void RevokeAccess(GoogleApiClient client);
    }

    internal sealed class GoogleSignInApi : IGoogleSignInApi
    {
        internal const string ExtraIdToken = "googleSignIn.idToken";

        /// <summary>Starts the account picker (a stand-in activity that answers at once).</summary>
        public Intent GetSignInIntent(GoogleApiClient client) => new Intent(client.Context, typeof(GoogleSignInActivity));

        public GoogleSignInResult GetSignInResultFromIntent(Intent data)
        {
            var token = data?.GetStringExtra(ExtraIdToken);
            // The told token is returned whether or not the options called RequestIdToken; with
            // Play services, IdToken is set only when it was requested.
            return new GoogleSignInResult(token == null ? null : new GoogleSignInAccount(token));
        }

        /// <summary>
        /// Signing out and revoking do nothing here, so the next sign-in answers with the told
        /// account as before, whereas Play services clears the signed-in account.
        /// </summary>
        public void SignOut(GoogleApiClient client) { }

        public void RevokeAccess(GoogleApiClient client) { }
    }

    /// <summary>The account picker: returns the told account ("google") as Ok, or Canceled when none was told.</summary>
    [Activity(Label = "Google sign-in")]
    public class GoogleSignInActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Answers after the caller's current action, as the real picker does.
            AndroidHost.Post(() =>
            {
                var token = AndroidHost.Told("google");
                if (token == null) SetResult(Result.Canceled);
                else SetResult(Result.Ok, new Intent().PutExtra(GoogleSignInApi.ExtraIdToken, token));
                Finish();
            });
        }
    }

    public class GoogleSignInOptions : Java.Lang.Object
    {
        public static readonly GoogleSignInOptions DefaultSignIn = new GoogleSignInOptions(null, false);

        GoogleSignInOptions(string serverClientId, bool email)
        {
            ServerClientId = serverClientId;
            RequestsEmail = email;
        }

        public string ServerClientId { get; }
        public bool RequestsEmail { get; }

        public class Builder
        {
            string _serverClientId;
            bool _email;

            public Builder(GoogleSignInOptions options)
            {
                _serverClientId = options.ServerClientId;
                _email = options.RequestsEmail;
            }

            public Builder RequestIdToken(string serverClientId) { _serverClientId = serverClientId; return this; }
            public Builder RequestEmail() { _email = true; return this; }
            public GoogleSignInOptions Build() => new GoogleSignInOptions(_serverClientId, _email);
        }
    }

    public class GoogleSignInAccount : Java.Lang.Object
    {
        public GoogleSignInAccount(string idToken) { IdToken = idToken; }
        public string IdToken { get; }
    }

    public class GoogleSignInResult : Java.Lang.Object
    {
        public GoogleSignInResult(GoogleSignInAccount account) { SignInAccount = account; }
        public bool IsSuccess => SignInAccount != null;
        public GoogleSignInAccount SignInAccount { get; }
    }
}
