/*
 * Holds two strings, a user ID and an authorization code, with no logic; both start null.
 */
namespace GarviDor.Core.Views.Params
{
    using Newtonsoft.Json;

    /// <summary>
    /// Client側のLoginProfileViewからAuth時に遷移してくるParameterモデル
    /// </summary>
    public class AppleAuthAccount
    {
        public string UserId { get; set; }

        public string AuthorizationCode { get; set; }
    }
}
