// Stand-in for Xamarin.Auth (not served on NuGet): OAuth 2.0 sign-in; builds the authorize URL, the UI stand-in completes it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public delegate Task<string> GetUsernameAsyncFunc(IDictionary<string, string> accountProperties);

    public class OAuth2Authenticator : Authenticator
    {
        public OAuth2Authenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl, GetUsernameAsyncFunc getUsernameAsync = null, bool isUsingNativeUI = false)
            : this(clientId, null, scope, authorizeUrl, redirectUrl, null, getUsernameAsync, isUsingNativeUI)
        {
        }

        /// <summary>
        /// getUsernameAsync is dropped here, while Xamarin.Auth keeps it to name the account.
        /// </summary>
        public OAuth2Authenticator(string clientId, string clientSecret, string scope, Uri authorizeUrl, Uri redirectUrl, Uri accessTokenUrl, GetUsernameAsyncFunc getUsernameAsync = null, bool isUsingNativeUI = false)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            Scope = scope;
            AuthorizeUrl = authorizeUrl;
            RedirectUrl = redirectUrl;
            AccessTokenUrl = accessTokenUrl;
            IsUsingNativeUI = isUsingNativeUI;
        }

        public string ClientId { get; }
        public string ClientSecret { get; }
        public string Scope { get; }
        public Uri AuthorizeUrl { get; }
        public Uri RedirectUrl { get; }
        public Uri AccessTokenUrl { get; }
        public bool IsUsingNativeUI { get; }

        /// <summary>Lets a subclass change the query of the authorize URL before it is built.</summary>
        protected virtual void OnCreatingInitialUrl(IDictionary<string, string> query)
        {
        }

        public override Uri GetInitialUrl()
        {
            // No state value is added, unlike Xamarin.Auth, which sends a random one and checks it
            // on redirect.
            var query = new Dictionary<string, string>
            {
                ["client_id"] = ClientId,
                ["redirect_uri"] = RedirectUrl?.AbsoluteUri,
                ["response_type"] = AccessTokenUrl == null ? "token" : "code",
                ["scope"] = Scope,
            };
            OnCreatingInitialUrl(query);
            var text = string.Join("&", query.Where(p => p.Value != null).Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
            return new UriBuilder(AuthorizeUrl) { Query = text }.Uri;
        }
    }
}
