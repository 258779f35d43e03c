/*
 * Fields for ID-and-password authentication: API key, system code, user ID and password.
 */
namespace GarviDor.Core.Http
{
    public class UserIDAuthRequest
    {
        public string api_key { get; set; }

        public string system_cd { get; set; }

        public string user_id { get; set; }

        public string password { get; set; }
    }
}
