/*
 * Keeps the Google Analytics _ga, _gid and _gat cookies in local app settings so they can be
 * restored later, each under its own settings key. Only the three known keys are accepted. Loading
 * with any other key returns null. Saving is silently ignored unless the key and the cookie's name
 * form one of the three matching pairs.
 */
using Acr.Settings;
using System.Net;

namespace GarviDor.Core
{
    public class GAForWebViewService : IGAForWebViewService
    {

        public static readonly string GAForWebGAKey = "GAForWebGAKey";
        public static readonly string GAForWebGIDKey = "GAForWebGIDKey";
        public static readonly string GAForWebGATKey = "GAForWebGATKey";

        public static readonly string CookieGAKey = "_ga";
        public static readonly string CookieGIDKey = "_gid";
        public static readonly string CookieGATKey = "_gat";

        /// <summary>
        /// Pattern for cookie expiry text: ISO 8601 style with milliseconds and a literal Z for
        /// UTC.
        /// </summary>
        public static readonly string CookieExpiresStringFormat = "yyyy-MM-ddTHH:mm:ss.fffZ";

        public GAForWebViewService()
        {
        }

        private bool IsValidGAKey(string key)
        {
            if (key == null) {
                return false;
            }
            if (key == GAForWebGAKey) {
                return true;
            }
            if (key == GAForWebGIDKey) {
                return true;
            }
            if (key == GAForWebGATKey) {
                return true;
            }
            return false;
        }

        private bool IsValidGAKeyAndCookieName(string key, string name)
        {
            if (key == null || name == null) {
                return false;
            }
            if (key == GAForWebGAKey && name == CookieGAKey) {
                return true;
            }
            if (key == GAForWebGIDKey && name == CookieGIDKey) {
                return true;
            }
            if (key == GAForWebGATKey && name == CookieGATKey) {
                return true;
            }
            return false;
        }

        public Cookie LoadSavedGACookieIfExists(string key)
        {
            if (!IsValidGAKey(key)) {
                return null;
            }

            // Returns null when nothing is stored under the key.
            var cookie = Acr.Settings.Settings.Local.Get<Cookie>(key, null);
            return cookie;
        }

        public void SaveGACookieValue(string key, Cookie cookie)
        {
            // A null cookie gives a null name and fails the pair check, so nothing is written. A
            // cookie named _gid saved under GAForWebGAKey is also rejected.
            if (!IsValidGAKeyAndCookieName(key, cookie?.Name)) {
                return;
            }
            Acr.Settings.Settings.Local.Set(key, cookie);
        }

    }
}
