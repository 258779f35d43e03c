/*
 * Exposes the user ID stored in local settings. Reading returns null until a value has been set,
 * and setting overwrites the stored value.
 */
using Acr.Settings;

namespace GarviDor.Core
{
    public class UserService : IUserService
    {
        public string ID
        {
            get
            {
                return Settings.Local.Get<string>("SettingServiceKey_UserID", null);
            }
            set
            {
                Settings.Local.Set("SettingServiceKey_UserID", value);
            }
        }
    }
}
