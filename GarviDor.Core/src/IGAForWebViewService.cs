using System.Net;

namespace GarviDor.Core
{
    /// <summary>
    /// Cookieをロードの保存を担う Service
    /// Web ページ内での GA 連携用
    /// </summary>
    public interface IGAForWebViewService
    {
        /// <summary>
        /// GA clientIdを含むCookieを保存
        /// </summary>
        /// <param name="key">保存キー</param>
        /// <param name="cookie">Cookie</param>
        void SaveGACookieValue(string key, Cookie cookie);

        /// <summary>
        /// GA clientIdを含むCookieが保存されているかどうか
        /// </summary>
        /// <param name="key">保存キー</param>
        Cookie LoadSavedGACookieIfExists(string key);
    }
}
