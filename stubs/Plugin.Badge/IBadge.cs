// Stand-in for Plugin.Badge (not served on NuGet): the badge interface.
namespace Plugin.Badge.Abstractions
{
    public interface IBadge
    {
        int Count { get; }
        void SetBadge(int badgeNumber);
        void ClearBadge();
    }
}
