// Stand-in for Plugin.CurrentActivity (not served): the activity on top of the host's stack.
using Android.App;
using Android.Host;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; }
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        sealed class CurrentActivityImplementation : ICurrentActivity
        {
            public Activity Activity => AndroidHost.TopActivity;
        }
    }
}
