/*
 * Declares a settable MainView reference and a SetTitle call for implementers.
 */
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Views;

namespace GarviDor.Droid.Views
{
    public interface IMainViewDelegate
    {
        MainView MainView { get; set; }
        void SetTitle();
    }
}
