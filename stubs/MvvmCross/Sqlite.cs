// Stand-in for MvvmCross (not served on NuGet): SQLite plugin, connections over sqlite-net-pcl to files in a data folder.
using System.IO;
using SQLite;

namespace MvvmCross.Plugins.Sqlite
{
    public interface IMvxSqliteConnectionFactory
    {
        SQLiteConnection GetConnection(string databaseName, bool appendPlatformPath = true);
    }

    /// <summary>
    /// Opens the named database under BasePath (the platform sets it to the app's files folder;
    /// the current directory otherwise).
    /// </summary>
    public class MvxSqliteConnectionFactory : IMvxSqliteConnectionFactory
    {
        public static string BasePath { get; set; }

        public SQLiteConnection GetConnection(string databaseName, bool appendPlatformPath = true)
        {
            var path = databaseName;
            if (appendPlatformPath)
            {
                var folder = BasePath ?? Directory.GetCurrentDirectory();
                Directory.CreateDirectory(folder);
                path = Path.Combine(folder, databaseName);
            }
            return new SQLiteConnection(path);
        }
    }

    public class PluginLoader : MvvmCross.Platform.Plugins.IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            var container = MvvmCross.Mvx.Container;
            if (!container.IsRegistered(typeof(IMvxSqliteConnectionFactory)))
                container.RegisterSingleton<IMvxSqliteConnectionFactory>(new MvxSqliteConnectionFactory());
        }
    }
}
