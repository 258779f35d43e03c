/*
 * Supplies the settings for a client-ID and secret authorization flow from
 * SettingsManager.Settings.AuthConfiguration, using its _MICROSOFT entries. Each property reads
 * the settings on every access rather than caching, so settings loaded or changed later are picked
 * up.
 */
namespace GarviDor.Core.Objects
{
    using GarviDor.Core.Utils;

    public class MicrosoftAuthObject : NotTwitterOAuthObject
    {
        public override string AccessTokenUrl
        {
            get { return SettingsManager.Settings.AuthConfiguration.ACCESS_TOKEN_URL_MICROSOFT; }
        }

        public override string AuthorizeUrl
        {
            get { return SettingsManager.Settings.AuthConfiguration.AUTHORIZE_URL_MICROSOFT; }
        }

        public override string ClientId
        {
            get { return SettingsManager.Settings.AuthConfiguration.APP_ID_MICROSOFT; }
        }

        public override string ClientSecret
        {
            get { return SettingsManager.Settings.AuthConfiguration.APP_SECRET_MICROSOFT; }
        }

        public override string RedirectUrl
        {
            get { return SettingsManager.Settings.AuthConfiguration.REDIRECT_URL_MICROSOFT; }
        }

        public override string Scope
        {
            // The scope is passed through as stored; no joining or encoding happens here.
            get { return SettingsManager.Settings.AuthConfiguration.Scope_MICROSOFT; }
        }
    }
}
