/*
 * Sets up the MvvmCross Android startup for the app. It supplies the core application object and
 * adds extra assemblies to the lists scanned for views and view models. It also adds two custom
 * date-picker bindings and registers platform services in the IoC container. The framework calls
 * these overrides itself while starting up. Services that need a Context get the one captured by
 * the constructor, which must exist before InitializeLastChance runs.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Binding.Binders;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;
using System;
using System.Collections.Generic;
using System.Reflection;


using Android.Content;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.Error;
using GarviDor.Core;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platform.Logging;
using MvvmCross.Droid.Support.V7.AppCompat;
using Debug = System.Diagnostics.Debug;

using GarviDor.Core.ViewModels;
using System.Linq;
using GarviDor.Droid;
using GarviDor.Droid.Views;
using GarviDor.Droid.Utils;
using GarviDor.Droid.Error;
using GarviDor.Droid.Services;
using ElvoRa.Core;


namespace ElvoRa.Droid
{
	public class Setup : MvxAndroidSetup
	{
		// アプリケーションコンテキスト
		Context _appContext = null;

		//***********************************************
		// コンストラクタ
		//***********************************************
		public Setup(Context applicationContext) : base(applicationContext) 
		{
			// Kept so InitializeLastChance can hand it to the services that need an Android
			// Context.
			_appContext = applicationContext;
		}

		//***********************************************
		// Application クラスのインスタンスを返す。
		//***********************************************
		protected override IMvxApplication CreateApp()
		{
			// The app core comes from GarviDor.Core, not from ElvoRa.Core.
			return new GarviDor.Core.App();
		}

		//***********************************************
		// View アセンブリを返す。
		//***********************************************
		protected override IEnumerable<Assembly> GetViewAssemblies()
		{
			// Starting from the base list keeps the framework's default view assemblies, so the
			// added entry extends the scan rather than replacing it.
			List<Assembly> assemblyList = new List<Assembly>(base.GetViewAssemblies ()); 

			// MEMO カスタムビューを追加するにはココの下に追加する。

			assemblyList.Add(typeof(GarviDor.Droid.Views.SplashView).Assembly);

			return assemblyList.ToArray();
		}

		//***********************************************
		// ViewModel アセンブリを返す。
		//***********************************************
		protected override IEnumerable<Assembly> GetViewModelAssemblies()
		{
			List<Assembly> assemblyList = new List<Assembly>(base.GetViewModelAssemblies()); 

			// MEMO カスタムビューの ViewModel を追加するにはココの下に追加する。
			assemblyList.Add(typeof(SplashViewModel).Assembly);
			// The same assembly holds ResolveManager, whose LoadObjects call at startup adds the
			// APIs view models use.
			assemblyList.Add(typeof(ResolveManager).Assembly);

			return assemblyList.ToArray();
		}

		protected override IEnumerable<Assembly> AndroidViewAssemblies
		{
			get
			{
				List<Assembly> assemblyList = new List<Assembly>(base.AndroidViewAssemblies); 

				// MEMO カスタムビューを追加するにはココの下に追加する。
				assemblyList.Add(typeof(GarviDor.Droid.Views.SplashView).Assembly);
				return assemblyList.ToArray();
			}
		}

		protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
		{
			// The MaxDate and MinDate targets are registered before the base call, which then adds
			// the framework's default target factories.
			registry.RegisterCustomBindingFactory<MvvmCross.Binding.Droid.Views.MvxDatePicker>(
				"MaxDate", x => new GarviDor.Droid.Views.MvxDatePickerMaxDateBinding(x));
            registry.RegisterCustomBindingFactory<MvvmCross.Binding.Droid.Views.MvxDatePicker>(
                "MinDate", x => new GarviDor.Droid.Views.MvxDatePickerMinDateBinding(x));

            base.FillTargetFactories(registry);
		}

		//***********************************************
		// アプリケーション開始時に一回のみ実行される処理。
		//***********************************************
		protected override void InitializeLastChance()
		{
			base.InitializeLastChance();
			// MEMO カスタム処理がある場合には、ココの下に処理を記述する。
			// DI 登録
			Mvx.RegisterSingleton<INotificationUtil>(new NotificationUtil(_appContext));
			Mvx.RegisterSingleton<IErrorHandler>(new ErrorHandler(_appContext));
			Mvx.RegisterSingleton<IFileUtil>(new FileUtil(_appContext));
			Mvx.RegisterSingleton<IFileDownloadManager>(new FileDownloadManager());
			Mvx.RegisterSingleton<IDialogUtil>(new DialogUtil());
			Mvx.RegisterSingleton<ISecretDataUtil>(new SecretDataUtil());
			// The factory form defers building LoginService until the first resolve, then reuses
			// that one instance.
			Mvx.RegisterSingleton<ILoginService>(() => { return new LoginService(); });
			// EmailService is built on first resolve, with its constructor dependencies taken from
			// the container.
			Mvx.LazyConstructAndRegisterSingleton<IEmailService, EmailService>();

			// VMから呼びたいAPIを追加
			new ResolveManager().LoadObjects();

			// ビューのDelegate設定
			Mvx.RegisterType<IMainViewDelegate, ElvoRa.Droid.Views.MainViewDelegate_Miretix>();

			//GoogleAnalytics用Singleton
			GAManager.SetGASingletons(_appContext);
		}

		protected override IMvxTrace CreateDebugTrace()
		{
			// The debug trace object that the framework writes its diagnostic trace output to.
			return new DebugTrace();
		}

		protected override MvxLogProviderType GetDefaultLogProviderType()
		{
			// Framework log output goes to the console provider.
			return MvxLogProviderType.Console;
		}
	}
}
