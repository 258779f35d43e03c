/*
 * Shows the health-care contact information read-only. The view model fills the data on every
 * resume, and screen start and stop are reported to GAManager. The up arrow and the back key close
 * the activity, and the menu item opens the shared menu.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;

namespace GarviDor.Droid.Views
{
    [Activity(Label = "マイ保健師情報", LaunchMode = Android.Content.PM.LaunchMode.SingleTask
            , Name = "garvidor.droid.views.HealthCareDisplayView"
            , ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class HealthCareDisplayView : MvxActionBarActivity
    {
        public HealthCareDisplayViewModel HealthCareDisplayViewModel => ViewModel as HealthCareDisplayViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.HealthCareDisplayView);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Elevation = 0;
        }

        /// <summary>
        /// The data is fetched again on every resume, not only the first, so returning from another
        /// screen shows the current values; the input screen loads only once.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            //画面表示情報の取得
            HealthCareDisplayViewModel.SetHealthCareData();
        }

        protected override void OnStart()
        {
            base.OnStart();
            GAManager.SendStartScreen(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            GAManager.SendFinishScreen(this);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up and back both just finish, which returns to the activity beneath in the task
            // instead of starting a new one.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            else if (item.ItemId == Resource.Id.MainMenu)
            {
                ShowMenuView();
                return true;
            }
            // Unhandled items return false without calling the base, so the base class never sees
            // them.
            return false;
        }

        public override void OnBackPressed()
        {
            Finish();
        }
    }
}
