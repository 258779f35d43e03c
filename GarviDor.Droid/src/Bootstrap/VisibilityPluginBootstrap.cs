/*
 * Bootstrap action that makes MvvmCross load the Visibility plugin when the Android app sets up.
 */
using MvvmCross.Platform.Plugins;

namespace GarviDor.Droid.Bootstrap
{
    public class VisibilityPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Visibility.PluginLoader>
    {
    }
}
