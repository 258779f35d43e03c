// Stand-in for MvvmCross (not served on NuGet): plugin loaders and the bootstrap actions that run them at setup.
namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    /// <summary>Run once by the platform setup for each bootstrap class found in the app's assemblies.</summary>
    public interface IMvxBootstrapAction
    {
        void Run();
    }

    public class MvxPluginBootstrapAction<TPluginLoader> : IMvxBootstrapAction
        where TPluginLoader : IMvxPluginLoader, new()
    {
        public virtual void Run() => new TPluginLoader().EnsureLoaded();
    }
}

namespace MvvmCross.Plugins.File
{
    /// <summary>The file plugin registers nothing that the app resolves.</summary>
    public class PluginLoader : MvvmCross.Platform.Plugins.IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
        }
    }
}

namespace MvvmCross.Platform.Platform
{
    /// <summary>The debug trace a v5 setup may supply; the setup registers it.</summary>
    public interface IMvxTrace
    {
    }
}

namespace MvvmCross.Platform.Logging
{
    public enum MvxLogProviderType
    {
        None,
        Console
    }
}
