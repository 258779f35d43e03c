// Stand-in for Plugin.Badge (not served on NuGet): the app icon badge; records the count it is given.
using Plugin.Badge.Abstractions;

namespace Plugin.Badge
{
    public static class CrossBadge
    {
        public static IBadge Current { get; } = new BadgeImplementation();
    }

    /// <summary>Keeps the badge count; the host reads Count to show it.</summary>
    public class BadgeImplementation : IBadge
    {
        public int Count { get; private set; }

        public void SetBadge(int badgeNumber)
        {
            Count = badgeNumber;
        }

        public void ClearBadge()
        {
            Count = 0;
        }
    }
}
