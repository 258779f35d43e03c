using Android.Content;
using GarviDor.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// Activity base of the app's screens: the lifecycle events of MvxActionBarEventSourceActivity,
    /// plus opening the side menu and the device's browser.
    /// </summary>
    public class MvxActionBarActivity : MvxActionBarEventSourceActivity
    {
        /// <summary>
        /// Opens the side menu (MenuViewModel, shown by MenuView).
        /// </summary>
        public void ShowMenuView()
        {
            Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<MenuViewModel>();
        }

        public void OpenWebBrowser(string url)
        {
            StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
        }
    }
}
