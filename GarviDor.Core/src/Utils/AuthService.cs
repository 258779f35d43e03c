/*
 * Builds Xamarin.Auth authenticators for OAuth 1.0a and OAuth 2.0 providers and sends their
 * outcome to two callbacks supplied at construction. Auth1 and Auth2 return null when either
 * callback or the config object is missing. Otherwise they create the authenticator, attach a
 * Completed handler and return it for the caller to present. On success the success callback
 * receives the token, plus the token secret for OAuth 1; otherwise the cancel callback runs. The
 * handlers read the fields when Completed fires, so callbacks replaced through the properties
 * afterwards are the ones invoked.
 */
using GarviDor.Core.Delegate;
using GarviDor.Core.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Auth;

using XamarinAuthenticator = Xamarin.Auth.Authenticator;

namespace GarviDor.Core.Utils
{
    public class AuthService
    {
        /// <summary>
        /// Auth1 and Auth2 build nothing unless both of these callbacks are non-null.
        /// </summary>
        private AuthDelegate.AuthCancel _delegateCancel;
        private AuthDelegate.AuthSuccess _delegateSuccess;

        public AuthService(AuthDelegate.AuthCancel cancel, AuthDelegate.AuthSuccess success) 
        {
            this._delegateCancel = cancel;
            this._delegateSuccess = success;
        }

        public AuthDelegate.AuthCancel DelegateCancel 
        {
            get {
                return _delegateCancel;
            }
            set {
                this._delegateCancel = value;
            }
        }

        public AuthDelegate.AuthSuccess DelegateSuccess
        {
            get
            {
                return _delegateSuccess;
            }

            set
            {
                this._delegateSuccess = value;
            }
        }

        public OAuth1Authenticator Auth1(TwitterOAuthObject authObject) 
        {
            // The callbacks are checked before anything is built, so an authenticator is never
            // returned without handlers to report to.
            if (this._delegateCancel == null || this._delegateSuccess == null)
            {
                return null;
            }

            if (authObject == null)
            {
                return null;
            }

            // Each URL string goes through new Uri, so a null or malformed value throws here
            // rather than producing a null return.
            var authenticator = new OAuth1Authenticator(
                consumerKey: authObject.ConsumerKey,
                consumerSecret: authObject.ConsumerSecret,
                requestTokenUrl: new Uri(authObject.RequestTokenUrl),
                authorizeUrl: new Uri(authObject.AuthorizeUrl),
                accessTokenUrl: new Uri(authObject.AccessTokenUrl),
				callbackUrl: new Uri(authObject.CallbackUrl)
            );

            authenticator.Completed += (sender, eventArgs) =>
                {
                    if (eventArgs.IsAuthenticated)
                    {
                        // OAuth 1.0a returns both a token and a token secret, and both are passed
                        // on to the success callback.
                        var token = eventArgs.Account.Properties["oauth_token"];
                        var secret = eventArgs.Account.Properties["oauth_token_secret"];

                        _delegateSuccess(token, secret);
                    }
                    else
                    {
                        _delegateCancel();
                    }
                };

            return authenticator;
        }

        public OAuth2Authenticator Auth2(NotTwitterOAuthObject authObject)
        {
            if (this._delegateCancel == null || this._delegateSuccess == null)
            {
                return null;
            }

            if (authObject == null)
            {
                return null;
            }

            OAuth2Authenticator authenticator;

            // This false value is passed as isUsingNativeUI, so both constructors use the
            // non-native UI. The constructor parameter getUsernameAsync itself receives null.
            bool getUsernameAsync = false;

            // このプラットフォームのみ clientSecret を空文字で呼ばれ、AccessTokenUrl を nill でよばれる
            // そいつらに対応している。
            if (string.IsNullOrEmpty(authObject.ClientSecret)
                || string.IsNullOrEmpty(authObject.AccessTokenUrl))
            {
                // This branch runs when either the secret or the token URL is empty. It uses the
                // overload without them, so the token comes back on the redirect instead of
                // through a code exchange.
                authenticator = new OAuth2Authenticator(
                    clientId: authObject.ClientId,
                    scope: authObject.Scope,
                    authorizeUrl: new Uri(authObject.AuthorizeUrl),
                    redirectUrl: new Uri(authObject.RedirectUrl),
                    getUsernameAsync: null,
                    isUsingNativeUI: getUsernameAsync
                );
            }
            else
            {
                // This branch runs only when both a client secret and an access-token URL are
                // present. The library then exchanges the authorization code at AccessTokenUrl.
                authenticator = new OAuth2Authenticator(
                    clientId: authObject.ClientId,
                    clientSecret: authObject.ClientSecret,
                    scope: authObject.Scope,
                    authorizeUrl: new Uri(authObject.AuthorizeUrl),
                    redirectUrl: new Uri(authObject.RedirectUrl),
                    accessTokenUrl: new Uri(authObject.AccessTokenUrl),
                    getUsernameAsync: null,
                    isUsingNativeUI: getUsernameAsync
                );
            }
            // Turns off the library's built-in error display.
            authenticator.ShowErrors = false;

            authenticator.Completed += (sender, eventArgs) =>
                {
                    if (eventArgs.IsAuthenticated)
                    {
                        var token = eventArgs.Account.Properties["access_token"];
                        // OAuth 2 has no token secret, so null fills the second argument of the
                        // success callback.
                        _delegateSuccess.Invoke(token, null);
                    }
                    else
                    {
                        _delegateCancel.Invoke();
                    }
                };

            return authenticator;
        }

        /*
         * from here : https://github.com/xamarin/Xamarin.Auth/issues/270
         */
        class LINEAuthenticator : OAuth2Authenticator
        {
            /// <summary>
            /// Both constructors only forward to the matching OAuth2Authenticator overloads. The
            /// subclass changes nothing except how the initial URL is built.
            /// </summary>
            public LINEAuthenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl, GetUsernameAsyncFunc getUsernameAsync = null, bool isUsingNativeUI = false)
                : base(clientId, scope, authorizeUrl, redirectUrl, getUsernameAsync, isUsingNativeUI)
            {
            }

            public LINEAuthenticator(string clientId, string clientSecret, string scope, Uri authorizeUrl, Uri redirectUrl, Uri accessTokenUrl, GetUsernameAsyncFunc getUsernameAsync = null, bool isUsingNativeUI = false)
                : base(clientId, clientSecret, scope, authorizeUrl, redirectUrl, accessTokenUrl, getUsernameAsync, isUsingNativeUI)
            {
            }

            /// <summary>
            /// Sets response_type to "code" in the query before the base class builds the first
            /// authorize URL, which requests an authorization code.
            /// </summary>
            protected override void OnCreatingInitialUrl(IDictionary<string, string> query)
            {
                query["response_type"] = "code";
                base.OnCreatingInitialUrl(query);
            }
        }
    }
}
