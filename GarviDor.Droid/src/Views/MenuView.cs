/*
 * Shows the side menu. On creation it flattens every group of the view model's menu into one list
 * and binds it to the list view. A tap runs the selected entry's command and then closes the
 * activity.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using GarviDor.Core.ViewModels;
using MvvmCross.Platforms.Android.Binding.Views;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// The side menu: the entries of every MenuListGroup in one list; tapping one runs its action
    /// and closes the menu.
    /// </summary>
    [Activity(Name = "garvidor.droid.views.MenuView", ScreenOrientation = ScreenOrientation.Portrait, Label = "メニュー")]
    public class MenuView : MvxActionBarActivity
    {
        public MenuViewModel MenuViewModel => ViewModel as MenuViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.MenuView);

            List<MenuListContent> items = MenuViewModel.MenuGroupList.SelectMany(group => group).ToList();
            var listView = FindViewById<MvxListView>(Resource.Id.MenuViewListView);
            listView.ItemsSource = items;
            // The handler indexes the same flattened list that was given as ItemsSource, so a
            // tap's position maps to the entry shown there.
            listView.ItemClick += (sender, e) =>
            {
                MenuViewModel.ItemSelectedCommand.Execute(items[e.Position]);
                Finish();
            };
        }
    }
}
