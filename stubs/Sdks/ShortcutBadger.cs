// Stand-in for ShortcutBadger (not served): the launcher badge count of the app.
using Android.Content;
using Android.Host;

namespace ME.Leolin.Shortcutbadger
{
    public static class ShortcutBadger
    {
        /// <summary>The number shown on the app icon (0 = no badge).</summary>
        public static int Count { get; private set; }

        /// <summary>Tells the launcher the count with its badge broadcast, as the library's default badger does.</summary>
        public static bool ApplyCount(Context context, int badgeCount)
        {
            Count = badgeCount;
            AndroidHost.SendBadgeCount(context, badgeCount);
            return true;
        }

        public static bool RemoveCount(Context context) => ApplyCount(context, 0);
    }
}
