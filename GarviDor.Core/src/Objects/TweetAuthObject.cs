/*
 * Supplies the consumer key, consumer secret and the request-token, authorize, access-token and
 * callback URLs from SettingsManager.Settings.AuthConfiguration, using its _TWEET entries. Values
 * are read from settings on every access, not cached here.
 */
namespace GarviDor.Core.Objects
{
    using GarviDor.Core.Utils;

    public class TweetAuthObject : TwitterOAuthObject
    {
        public override string AccessTokenUrl
        {
            get { return SettingsManager.Settings.AuthConfiguration.ACCESS_TOKEN_URL_TWEET; }
        }

        public override string AuthorizeUrl
        {
            get { return SettingsManager.Settings.AuthConfiguration.AUTHORIZE_URL_TWEET; }
        }

        public override string CallbackUrl
        {
            get { return SettingsManager.Settings.AuthConfiguration.CALLBACK_URL_TWEET; }
        }

        public override string ConsumerKey
        {
            get { return SettingsManager.Settings.AuthConfiguration.CONSUMER_KEY_TWEET; }
        }

        public override string ConsumerSecret
        {
            get { return SettingsManager.Settings.AuthConfiguration.CONSUMER_SECRET_TWEET; }
        }

        /// <summary>
        /// The request-token URL is the extra first step this contract has over
        /// NotTwitterOAuthObject.
        /// </summary>
        public override string RequestTokenUrl
        {
            get { return SettingsManager.Settings.AuthConfiguration.REQUEST_TOKEN_URL_TWEET; }
        }
    }
}
