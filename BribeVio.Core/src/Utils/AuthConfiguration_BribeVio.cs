using GarviDor.Core.Utils;

namespace BribeVio.Core.Utils
{
    /// <summary>
    /// Fixed social sign-in values returned through Settings_BribeVio.AuthConfiguration,
    /// which creates a new instance on each read. All members are constant expression-bodied
    /// properties, so every instance returns the same values. The Twitter callback URL and the
    /// Microsoft redirect URL are the same address. If one is changed, check whether the other must
    /// follow, since each must match what the provider has registered. The Microsoft endpoints use
    /// the common tenant path with the user.read scope. The Twitter members are the three OAuth
    /// 1.0a token endpoints plus the consumer key pair.
    /// </summary>
    public class AuthConfiguration_BribeVio : IAuthConfiguration
    {

        /// <summary>
        /// Twitter 挿入カスタマイズ項目：Application Token：consumer key
        /// </summary>
        public string CONSUMER_KEY_TWEET => "<TWITTER_CONSUMER_KEY>";

        /// <summary>
        /// Twitter 挿入カスタマイズ項目：Application Token：consumer secret
        /// </summary>
        public string CONSUMER_SECRET_TWEET => "<TWITTER_CONSUMER_SECRET>";

        /// <summary>
        /// Twitter 挿入カスタマイズ項目：OAuth URLs：Access Token URL
        /// </summary>
        public string ACCESS_TOKEN_URL_TWEET => "https://api.twitter.com/oauth/access_token";

        /// <summary>
        /// Twitter 挿入カスタマイズ項目：OAuth URLs：Authorize URL
        /// </summary>
        public string AUTHORIZE_URL_TWEET => "https://api.twitter.com/oauth/authorize";

        /// <summary>
        /// Twitter 挿入カスタマイズ項目：OAuth URLs：Request Token URL
        /// </summary>
        public string REQUEST_TOKEN_URL_TWEET => "https://api.twitter.com/oauth/request_token";

        /// <summary>
        /// Twitter 挿入カスタマイズ項目：OAuth URLs：Callback URL
        /// </summary>
        public string CALLBACK_URL_TWEET => "https://www.app-site.example/AppOAuthCallback.html";

        /// <summary>
        /// Microsoft アプリID
        /// </summary>
        public string APP_ID_MICROSOFT => "<MICROSOFT_APP_ID>";

        /// <summary>
        /// Microsoft アプリシークレット
        /// </summary>
        public string APP_SECRET_MICROSOFT => "<MICROSOFT_APP_SECRET>";

        /// <summary>
        /// Microsoft リダイレクトURL
        /// </summary>
        public string REDIRECT_URL_MICROSOFT => "https://www.app-site.example/AppOAuthCallback.html";

        /// <summary>
        /// Microsoft 認証スコープ
        /// </summary>
        public string Scope_MICROSOFT => "user.read";

        /// <summary>
        /// Microsoft 認証用URL
        /// </summary>
        public string AUTHORIZE_URL_MICROSOFT => "https://login.microsoftonline.com/common/oauth2/V2.0/authorize";

        /// <summary>
        /// Microsoft アクセストークン URL
        /// </summary>
        public string ACCESS_TOKEN_URL_MICROSOFT => "https://login.microsoftonline.com/common/oauth2/V2.0/token";

        /// <summary>
        /// Facebookアプリ認証のためのクライアントID
        /// </summary>
        public string CLIENT_ID_FACEBOOK => "<FACEBOOK_CLIENT_ID>";
    }
}
