/*
 * Fragment base on MvvmCross MvxFragment. It attaches handlers to its CreateViewCalled and
 * SaveInstanceStateCalled events, then leaves view creation and state saving to the base
 * implementation, returning the base view unchanged.
 */
using Android.Views;
using MvvmCross.ViewModels;
using MvvmCross.Droid.Support.V4;
using Android.OS;

namespace GarviDor.Droid.Views
{
    public class BaseMvxFragment : MvxFragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
                                 Bundle savedInstanceState)
        {
            CreateViewCalled += Handle_CreateViewCalled;
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            SaveInstanceStateCalled += Handle_SaveInstanceStateCalled;
            base.OnSaveInstanceState(outState);
        }

        void Handle_CreateViewCalled(object sender, MvvmCross.Base.MvxValueEventArgs<MvvmCross.Platforms.Android.Views.MvxCreateViewParameters> e)
        {
        }

        void Handle_SaveInstanceStateCalled(object sender, MvvmCross.Base.MvxValueEventArgs<Android.OS.Bundle> e)
        {
        }
    }
}
