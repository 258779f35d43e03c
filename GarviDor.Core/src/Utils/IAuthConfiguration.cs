namespace GarviDor.Core.Utils
{
    /// <summary>
    /// LG設定情報
    /// </summary>
    public interface IAuthConfiguration
    {
        // Twitter
        /// <summary>
        /// Twitter Consumer Key
        /// </summary>
        string CONSUMER_KEY_TWEET { get; }
        /// <summary>
        /// Twitter Consumer Secret
        /// </summary>
        string CONSUMER_SECRET_TWEET { get; }
        /// <summary>
        /// Twitter Access Token URL
        /// </summary>
        string ACCESS_TOKEN_URL_TWEET { get; }
        /// <summary>
        /// Twitter Authorize URL
        /// </summary>
        string AUTHORIZE_URL_TWEET { get; }
        /// <summary>
        /// Twitter Request Token URL
        /// </summary>
        string REQUEST_TOKEN_URL_TWEET { get; }
        /// <summary>
        /// Twitter CallBack URL
        /// </summary>
        string CALLBACK_URL_TWEET { get; }

        // Microsoft
        /// <summary>
        /// Microsoft アプリケーションID
        /// </summary>
        string APP_ID_MICROSOFT { get; }
        /// <summary>
        /// Microsoft アプリケーションSecret
        /// </summary>
        string APP_SECRET_MICROSOFT { get; }
        /// <summary>
        /// Microsoft リダイレクトURL
        /// </summary>
        string REDIRECT_URL_MICROSOFT { get; }
        /// <summary>
        /// Microsoft Scope
        /// </summary>
        string Scope_MICROSOFT { get; }
        /// <summary>
        /// Microsoft Authorize URL
        /// </summary>
        string AUTHORIZE_URL_MICROSOFT { get; }
        /// <summary>
        /// Microsoft AccessToken URL
        /// </summary>
        string ACCESS_TOKEN_URL_MICROSOFT { get; }

        // Facebook
        /// <summary>
        /// Facebook Client ID
        /// </summary>
        string CLIENT_ID_FACEBOOK { get; }
    }
}
