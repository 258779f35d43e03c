// Stand-in for MvvmCross (not served on NuGet): Android setup (v6 and v5 names), the setup singleton and the current top activity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Host;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugins.Sqlite;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    /// <summary>The activity last resumed, followed through the application's lifecycle callbacks: it stays
    /// current until it is destroyed, so its own OnPause/OnStop/OnDestroy still see it.</summary>
    internal class MvxAndroidCurrentTopActivity : Java.Lang.Object, IMvxAndroidCurrentTopActivity, Application.IActivityLifecycleCallbacks
    {
        Activity _current;

        public MvxAndroidCurrentTopActivity(Application application) { application.RegisterActivityLifecycleCallbacks(this); }

        public Activity Activity => AndroidHost.TopActivity ?? _current;

        public void OnActivityCreated(Activity activity, global::Android.OS.Bundle savedInstanceState) => _current = activity;
        public void OnActivityResumed(Activity activity) => _current = activity;
        public void OnActivityDestroyed(Activity activity) { if (_current == activity) _current = null; }
        public void OnActivityStarted(Activity activity) { }
        public void OnActivityPaused(Activity activity) { }
        public void OnActivityStopped(Activity activity) { }
        public void OnActivitySaveInstanceState(Activity activity, global::Android.OS.Bundle outState) { }
    }
}

namespace MvvmCross.Platforms.Android.Core
{
    /// <summary>
    /// Start-up of the app: IoC and messenger, plugins, CreateApp().Initialize(), loader and
    /// navigation, the Android presenter, target bindings and converters, InitializeLastChance().
    /// </summary>
    public abstract class MvxAndroidSetup
    {
        IMvxApplication _app;

        public Context ApplicationContext { get; internal set; }

        /// <summary>Where views are looked up by name (XView for XViewModel).</summary>
        internal static IReadOnlyList<Assembly> ViewAssemblies { get; private set; } = new Assembly[0];

        /// <summary>Where view models are looked up by name (XViewModel for XView).</summary>
        internal static IReadOnlyList<Assembly> ViewModelAssemblies { get; private set; } = new Assembly[0];

        protected abstract IMvxApplication CreateApp();

        public virtual IEnumerable<Assembly> GetViewAssemblies() => new[] { GetType().Assembly };

        public virtual IEnumerable<Assembly> GetViewModelAssemblies() => _app == null ? new Assembly[0] : new[] { _app.GetType().Assembly };

        /// <summary>Assemblies whose view classes layouts may name; the host's inflater finds them by name.</summary>
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { typeof(global::Android.Views.View).Assembly, typeof(MvxAndroidSetup).Assembly };

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
            => MvxAndroidBindingBuilder.FillTargetFactories((MvxTargetBindingFactoryRegistry)registry);

        protected virtual void InitializeLastChance()
        {
        }

        // The v5 setup hides the public assembly hooks with protected ones; these reach whichever the app overrides.
        internal virtual IEnumerable<Assembly> ViewAssembliesOfApp() => GetViewAssemblies();

        internal virtual IEnumerable<Assembly> ViewModelAssembliesOfApp() => GetViewModelAssemblies();

        internal virtual void InitializeDebugTrace()
        {
        }

        internal void Initialize()
        {
            MvxMainThread.Dispatcher = action =>
            {
                if (AndroidHost.IsUiThread)
                    action();
                else
                    AndroidHost.Post(action);
            };
            MvxBindingLog.Write = message => global::Android.Util.Log.Warn("MvxBind", message);
            MvxSqliteConnectionFactory.BasePath = ApplicationContext.FilesDir.Path;
            _app = CreateApp();
            ViewAssemblies = ViewAssembliesOfApp().Distinct().ToList();
            ViewModelAssemblies = ViewModelAssembliesOfApp().Distinct().ToList();
            var appAssemblies = ViewAssemblies.Concat(ViewModelAssemblies).Append(GetType().Assembly).ToList();
            MvxCoreSetup.InitializePlugins(appAssemblies);
            InitializeDebugTrace();
            MvxCoreSetup.InitializeApp(_app);
            var container = Mvx.IoCProvider;
            container.RegisterSingleton<IMvxViewPresenter>(new MvxAndroidViewPresenter());
            container.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity(AndroidHost.Application));
            container.RegisterSingleton<IMvxSavedStateConverter>(new MvxSavedStateConverter());
            container.RegisterSingleton<IMvxSingleViewModelCache>(new MvxSingleViewModelCache());
            FillTargetFactories(MvxTargetBindingFactoryRegistry.Instance);
            MvxCoreSetup.InitializeConverters(appAssemblies);
            InitializeLastChance();
        }
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp() => Mvx.IoCProvider.IoCConstruct<TApplication>();
    }

    /// <summary>Finds the head's Setup in the app assembly and runs it once.</summary>
    public class MvxAndroidSetupSingleton
    {
        static readonly object Lock = new object();
        static MvxAndroidSetupSingleton _instance;
        readonly Context _applicationContext;
        bool _initialized;

        MvxAndroidSetupSingleton(Context applicationContext)
        {
            _applicationContext = applicationContext;
        }

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (Lock)
                return _instance ?? (_instance = new MvxAndroidSetupSingleton(applicationContext.ApplicationContext ?? applicationContext));
        }

        public void EnsureInitialized()
        {
            lock (Lock)
            {
                if (_initialized)
                    return;
                _initialized = true;
                // This takes the first non-abstract MvxAndroidSetup subclass that GetTypes lists
                // in the app assembly, whatever its name, where MvvmCross uses the setup type the
                // app registered or else looks for a class named Setup.
                var setupType = AndroidHost.AppAssembly.GetTypes().FirstOrDefault(t => typeof(MvxAndroidSetup).IsAssignableFrom(t) && !t.IsAbstract)
                                ?? throw new InvalidOperationException("No Setup class (MvxAndroidSetup) in " + AndroidHost.AppAssembly.GetName().Name);
                var withContext = setupType.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context) }, null);
                var setup = (MvxAndroidSetup)(withContext != null
                    ? withContext.Invoke(new object[] { _applicationContext })
                    : Activator.CreateInstance(setupType, true));
                setup.ApplicationContext = setup.ApplicationContext ?? _applicationContext;
                setup.Initialize();
            }
        }
    }
}

namespace MvvmCross.Droid.Platform
{
    using MvvmCross.Platform.Logging;
    using MvvmCross.Platform.Platform;

    /// <summary>v5 setup: built with the application context; its assembly hooks are protected.</summary>
    public abstract class MvxAndroidSetup : MvvmCross.Platforms.Android.Core.MvxAndroidSetup
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        protected abstract override MvvmCross.Core.ViewModels.IMvxApplication CreateApp();

        protected new virtual IEnumerable<Assembly> GetViewAssemblies() => base.GetViewAssemblies();

        protected new virtual IEnumerable<Assembly> GetViewModelAssemblies() => base.GetViewModelAssemblies();

        protected virtual IMvxTrace CreateDebugTrace() => null;

        protected virtual MvxLogProviderType GetDefaultLogProviderType() => MvxLogProviderType.None;

        internal override IEnumerable<Assembly> ViewAssembliesOfApp() => GetViewAssemblies();

        internal override IEnumerable<Assembly> ViewModelAssembliesOfApp() => GetViewModelAssemblies();

        internal override void InitializeDebugTrace()
        {
            var trace = CreateDebugTrace();
            if (trace != null)
                Mvx.IoCProvider.RegisterSingleton(trace);
        }
    }
}
