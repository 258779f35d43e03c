/*
 * Hooks the MvvmCross SQLite plugin loader into MvvmCross's plugin bootstrap.
 */
namespace GarviDor.Core.Bootstrap
{
    using MvvmCross.Plugins.Sqlite;

    public class SqlitePluginBootstrap
        : MvvmCross.Platform.Plugins.MvxPluginBootstrapAction<MvvmCross.Plugins.Sqlite.PluginLoader>
    {}
}
