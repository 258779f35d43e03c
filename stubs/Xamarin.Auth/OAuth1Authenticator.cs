// Stand-in for Xamarin.Auth (not served on NuGet): OAuth 1.0 sign-in; the UI stand-in completes it.
using System;

namespace Xamarin.Auth
{
    /// <summary>
    /// Gives AuthorizeUrl unchanged; Xamarin.Auth first fetches a request token and adds it.
    /// </summary>
    public class OAuth1Authenticator : Authenticator
    {
        public OAuth1Authenticator(string consumerKey, string consumerSecret, Uri requestTokenUrl, Uri authorizeUrl, Uri accessTokenUrl, Uri callbackUrl)
        {
            ConsumerKey = consumerKey;
            ConsumerSecret = consumerSecret;
            RequestTokenUrl = requestTokenUrl;
            AuthorizeUrl = authorizeUrl;
            AccessTokenUrl = accessTokenUrl;
            CallbackUrl = callbackUrl;
        }

        public string ConsumerKey { get; }
        public string ConsumerSecret { get; }
        public Uri RequestTokenUrl { get; }
        public Uri AuthorizeUrl { get; }
        public Uri AccessTokenUrl { get; }
        public Uri CallbackUrl { get; }

        public override Uri GetInitialUrl()
        {
            return AuthorizeUrl;
        }
    }
}
