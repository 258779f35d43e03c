// Stand-in for Plugin.Badge (not served on NuGet): the app icon badge; records the count and, on the device, tells the launcher.
using Android.Host;
using Plugin.Badge.Abstractions;

namespace Plugin.Badge
{
    public static class CrossBadge
    {
        public static IBadge Current { get; } = new BadgeImplementation();
    }

    /// <summary>Keeps the badge count; on Android (the host booted) it tells the launcher, as the plugin does there.</summary>
    public class BadgeImplementation : IBadge
    {
        public int Count { get; private set; }

        public void SetBadge(int badgeNumber)
        {
            Count = badgeNumber;
            if (AndroidHost.IsBooted) AndroidHost.SendBadgeCount(Android.App.Application.Context, badgeNumber);
        }

        public void ClearBadge()
        {
            SetBadge(0);
        }
    }
}
