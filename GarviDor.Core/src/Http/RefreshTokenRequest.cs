/*
 * Carries a hash and a key for a token refresh call.
 */
namespace GarviDor.Core.Http
{
    public class RefreshTokenRequest
    {
        public string Hash { get; set; }

        public string Key { get; set; }
    }
}
