/*
 * Shows a settings screen with one switch controlling the GAManager opt-out flag, where checked
 * means opt-out is off. Toggling the switch writes the inverse of its state both to
 * GAManager.OptOut and to shared preferences. OnResume reads the stored preference back into the
 * switch each time the screen returns. The up arrow finishes the activity, the menu item opens the
 * menu view, and screen start and stop are reported to GAManager.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using GarviDor.Core.Enums;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using MvvmCross.Droid.Support.V7.AppCompat;
using Android.Support.V7.App;
using Xamarin.Auth;
using Xamarin.Facebook;

namespace GarviDor.Droid.Views
{
    [Activity(Name = "garvidor.droid.views.GAView", Label = "サービス改善への協力", ScreenOrientation = ScreenOrientation.Portrait)]
	public class GAView : MvxActionBarActivity
    {

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.GA);

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.Elevation = 0;

			var sw = (SwitchCompat)FindViewById(Resource.Id.gaSwitch);
			sw.CheckedChange += (s, e) =>{

				// The in-memory flag and the stored preference are set together from the same
				// value, so they stay equal.
				GAManager.OptOut = !sw.Checked;
				SharedPreferenceManager.SetGAOptOut(this, !sw.Checked);
			};
		}

	

		protected override void OnResume()
		{
			base.OnResume();
			var sw = (SwitchCompat)FindViewById(Resource.Id.gaSwitch);
			// Setting Checked fires CheckedChange when the value differs, which writes the same
			// preference back; the handler was registered in OnCreate, before the first OnResume.
			sw.Checked = !SharedPreferenceManager.GetGAOptOut(this);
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

    	public override bool OnOptionsItemSelected(IMenuItem item)
    	{
    		if (item.ItemId == Android.Resource.Id.Home)
			{
				Finish();
				return true;
			}
    		if (item.ItemId == Resource.Id.MainMenu)
    		{
    			ShowMenuView();
    			return true;
    		}
    	
    		return base.OnOptionsItemSelected(item);
    	}
    
    	public override bool OnCreateOptionsMenu(IMenu menu)
    	{
    		MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
    		return base.OnCreateOptionsMenu(menu);
    	}

	}
}
