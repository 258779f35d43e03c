// Stand-in for MvvmCross (not served on NuGet): the platform-independent start-up that a platform setup runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Binding.Binders;
using MvvmCross.Navigation;
using MvvmCross.Platform.Plugins;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Core
{
    internal static class MvxCoreSetup
    {
        /// <summary>Messenger, then the plugin bootstrap classes found in the assemblies.</summary>
        internal static void InitializePlugins(IEnumerable<Assembly> assemblies)
        {
            new MvvmCross.Plugins.Messenger.PluginLoader().EnsureLoaded();
            foreach (var type in assemblies.Distinct().SelectMany(a => a.GetTypes())
                         .Where(t => typeof(IMvxBootstrapAction).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters))
                ((IMvxBootstrapAction)Activator.CreateInstance(type)).Run();
        }

        /// <summary>app.Initialize(), then the loader, navigation and serializer around the app's locator.</summary>
        internal static void InitializeApp(IMvxApplication app)
        {
            app.Initialize();
            var locator = (app as MvxApplication)?.CreateLocator() ?? new MvxDefaultViewModelLocator();
            var loader = new MvxViewModelLoader(locator);
            var container = Mvx.Container;
            container.RegisterSingleton<IMvxViewModelLoader>(loader);
            container.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(loader));
            container.RegisterSingleton<IMvxNavigationSerializer>(new MvxNavigationSerializer());
        }

        /// <summary>Value converters of the app's assemblies, by name.</summary>
        internal static void InitializeConverters(IEnumerable<Assembly> assemblies)
        {
            foreach (var assembly in assemblies.Distinct())
                MvxValueConverterRegistry.AddFrom(assembly);
        }
    }
}
