/*
 * Registers a Settings_Miretix instance as the single ISettings through the MvvmCross Mvx
 * container.
 */
using GarviDor.Core;
using GarviDor.Core.Utils;
using ElvoRa.Core.Utils;

namespace ElvoRa.Core
{
    public class ResolveManager
    {
        public void LoadObjects()
        {
            MvvmCross.Platform.Mvx.RegisterSingleton<ISettings>(new Settings_Miretix());
        }
    }
}
