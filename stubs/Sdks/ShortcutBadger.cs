// Stand-in for ShortcutBadger (not served): the launcher badge count of the app.
using Android.Content;

namespace ME.Leolin.Shortcutbadger
{
    public static class ShortcutBadger
    {
        /// <summary>The number shown on the app icon (0 = no badge).</summary>
        public static int Count { get; private set; }

        public static bool ApplyCount(Context context, int badgeCount)
        {
            Count = badgeCount;
            return true;
        }

        public static bool RemoveCount(Context context) => ApplyCount(context, 0);
    }
}
