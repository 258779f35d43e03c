/*
 * Bootstrap action that makes MvvmCross load the Sqlite plugin when the Android app sets up.
 */
using MvvmCross.Platform.Plugins;

namespace GarviDor.Droid.Bootstrap
{
    public class SqlitePluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Sqlite.PluginLoader>
    {
    }
}
