/*
 * Bootstrap action that makes MvvmCross load the Messenger plugin when the Android app sets up.
 */
using MvvmCross.Platform.Plugins;

namespace GarviDor.Droid.Bootstrap
{
    public class MessengerPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Messenger.PluginLoader>
    {
    }
}
