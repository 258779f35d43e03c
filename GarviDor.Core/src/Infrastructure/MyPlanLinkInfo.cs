using GarviDor.Core.Utils;

namespace GarviDor.Core.Infrastructure
{
    public static class MyPlanLinkInfo
    {
        /// <summary>
        /// The local government whose app shows the my-plan link: the head's own.
        /// </summary>
        public static string MyPlanSupportedLGCode => SettingsManager.Settings.LGCode;
    }
}
