/*
 * Boots the MvvmCross core. At startup, every creatable type whose name ends in "Service" is
 * registered against its interfaces as a lazily built singleton. The splash view model is then set
 * as the first screen.
 */
using MvvmCross.Platform.IoC;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Converters;
using GarviDor.Core.ViewModels;
using MvvmCross.Platform;
using GarviDor.Services;

namespace GarviDor.Core
{
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();
            
            RegisterNavigationServiceAppStart<SplashViewModel>();
        }

        protected override IMvxViewModelLocator CreateDefaultViewModelLocator()
        {
            return new CustomViewModelLocator();
        }
    }
}
