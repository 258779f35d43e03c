/*
 * Configures MvvmCross startup for the Android app. It creates the core app and adds the splash
 * assemblies to the lists scanned for views and view models. It also registers MaxDate and MinDate
 * bindings for MvxDatePicker and fills the IoC container with platform services before the base
 * initialization runs.
 */
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using GarviDor.Core;
using GarviDor.Core.Error;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Droid;
using GarviDor.Droid.Error;
using GarviDor.Droid.Services;
using GarviDor.Droid.Utils;
using GarviDor.Droid.Views;
using BribeVio.Core;
using BribeVio.Droid.Views;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Views;
using GarviDor.Core.ViewModels;

namespace BribeVio.Droid
{
    public class Setup : MvxAndroidSetup<GarviDor.Core.App>
    {
        protected override IMvxApplication CreateApp()
        {
            return new GarviDor.Core.App();
        }

		/// <summary>
		/// The base result is copied into a list so the assembly that holds SplashView can be
		/// appended to the default view assemblies.
		/// </summary>
		public override IEnumerable<Assembly> GetViewAssemblies()
        {
            var assemblies = new List<Assembly>(base.GetViewAssemblies());
            assemblies.Add(typeof(SplashView).Assembly);
            return assemblies.ToArray();
        }

		/// <summary>
		/// Adds two more assemblies, those of SplashViewModel and ResolveManager, so view-model
		/// lookup also covers the types they contain.
		/// </summary>
		public override IEnumerable<Assembly> GetViewModelAssemblies()
        {
            var assemblies = new List<Assembly>(base.GetViewModelAssemblies());
            assemblies.Add(typeof(SplashViewModel).Assembly);
            assemblies.Add(typeof(ResolveManager).Assembly);
            return assemblies.ToArray();
        }

        /// <summary>
        /// The same splash assembly is added to the Android view assemblies, which MvvmCross
        /// searches for view types named in layouts.
        /// </summary>
        protected override IEnumerable<Assembly> AndroidViewAssemblies
        {
            get
            {
                var assemblies = new List<Assembly>(base.AndroidViewAssemblies);
                assemblies.Add(typeof(SplashView).Assembly);
                return assemblies.ToArray();
            }
        }

        /// <summary>
        /// The MaxDate and MinDate factories are registered before the base call, which then adds
        /// the default target factories.
        /// </summary>
        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<MvxDatePicker>(
                "MaxDate", (MvxDatePicker view) => new MvxDatePickerMaxDateBinding(view));
            registry.RegisterCustomBindingFactory<MvxDatePicker>(
                "MinDate", (MvxDatePicker view) => new MvxDatePickerMinDateBinding(view));
            base.FillTargetFactories(registry);
        }

        protected override void InitializeLastChance()
        {
            // These singletons are built right away, several of them with the application context.
            Mvx.IoCProvider.RegisterSingleton<INotificationUtil>(new NotificationUtil(this.ApplicationContext));
            Mvx.IoCProvider.RegisterSingleton<IErrorHandler>(new ErrorHandler(this.ApplicationContext));
            Mvx.IoCProvider.RegisterSingleton<IFileUtil>(new FileUtil(ApplicationContext));
            Mvx.IoCProvider.RegisterSingleton<IFileDownloadManager>(new FileDownloadManager());
            Mvx.IoCProvider.RegisterSingleton<IDialogUtil>(new DialogUtil());
            Mvx.IoCProvider.RegisterSingleton<ISecretDataUtil>(new SecretDataUtil());
            // The login service is created by this factory when it is resolved, not here.
            Mvx.IoCProvider.RegisterSingleton<GarviDor.Core.Services.ILoginService>(() =>
            {
                return new LoginService();
            });
            // EmailService is constructed on first resolve, so its dependencies must be registered
            // by then.
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IEmailService, EmailService>();

            // ResolveManager loads its objects while the container is being filled, before the
            // base initialization.
            var resolve = new ResolveManager();
            resolve.LoadObjects();

            // RegisterType gives a new MainViewDelegate_BribeVio on each resolve, not a shared
            // instance.
            Mvx.IoCProvider.RegisterType<IMainViewDelegate, MainViewDelegate_BribeVio>();

            // Google Analytics
            GAManager.SetGASingletons(this.ApplicationContext);

            // The base call comes last so it runs after every registration above.
            base.InitializeLastChance();
        }
    }
}
