/*
 * Static access to the ISettings registered in the MvvmCross container, resolved afresh on every
 * read.
 */
using MvvmCross.Platform;

namespace GarviDor.Core.Utils
{
    public class SettingsManager
    {
        public static ISettings Settings
        {
            get
            {
                return Mvx.Resolve<ISettings>();
            }
        }
    }
}
