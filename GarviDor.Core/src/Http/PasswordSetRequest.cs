/*
 * Fields for a password-setting call: API key, system code, hash and the new password, all
 * strings.
 */
namespace GarviDor.Core.Http
{
    public class PasswordSetRequest
    {
        public string api_key { get; set; }

        public string system_cd { get; set; }

        public string hash { get; set; }

        public string password { get; set; }
    }
}
