/*
 * Bootstrap action that makes MvvmCross load the File plugin when the Android app sets up.
 */
using MvvmCross.Platform.Plugins;

namespace GarviDor.Droid.Bootstrap
{
    public class FilePluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.File.PluginLoader>
    {
    }
}
