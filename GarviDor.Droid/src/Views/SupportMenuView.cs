/*
 * Shows the customer-support menu as a list of grouped entries inside a scroll view. OnCreate
 * builds a SupportMenuAdapter from the view model's groups and registers this activity as the
 * click listener. OnResume rebuilds the adapter's list from the view model again. A tapped row is
 * matched by its displayed title: three titles open a fixed screen, a browser URL or the FAQ, and
 * any other row runs its entry's SelectAction.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;

namespace GarviDor.Droid.Views
{
    [Activity(Label = "お客様サポート"
          , LaunchMode = Android.Content.PM.LaunchMode.SingleTask
          , Name = "garvidor.droid.views.SurpportMenuView"
          , ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SupportMenuView : MvxActionBarActivity, AdapterView.IOnItemClickListener
    {
        public SupportMenuViewModel SupportMenuViewModel => ViewModel as SupportMenuViewModel;

        ListViewForScrollView _listView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SupportMenuView);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Elevation = 0;
            LayoutInflater inflanter = (LayoutInflater)this.GetSystemService(LayoutInflaterService);
            inflanter.Inflate(Resource.Layout.SupportMenu_EmptyItem, null);

            _listView = FindViewById<ListViewForScrollView>(Resource.Id.settingMenuListView);
            // BindingContext is cast to the Android binding context the adapter requires.
            var adapter = new SupportMenuAdapter(this, BindingContext as IMvxAndroidBindingContext, SupportMenuViewModel.SupportMenuContentList);
            _listView.Adapter = adapter;
            // The outer ScrollView is scrolled to the top after the list is attached.
            FindViewById<ScrollView>(Resource.Id.SupportScrollView).SmoothScrollTo(0, 0);
            _listView.OnItemClickListener = this;
        }

        protected override void OnStart()
        {
            base.OnStart();
            GAManager.SendStartScreen(this);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The list is rebuilt on every resume, so entries changed in the view model appear;
            // NotifyDataSetChanged makes the ListView redraw.
            SupportMenuAdapter adapter = (SupportMenuAdapter)_listView.Adapter;
            adapter.SetSourceList(SupportMenuViewModel.SupportMenuContentList);
            adapter.NotifyDataSetChanged();
        }

        protected override void OnStop()
        {
            base.OnStop();

            GAManager.SendFinishScreen(this);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up starts MainView instead of finishing, and any other item goes to the base
            // handler.
            if(item.ItemId == Android.Resource.Id.Home)
            {
                Intent intent = new Intent(this, typeof(MainView));
                StartActivity(intent);
                return true;
            }
            else if (item.ItemId == Resource.Id.MainMenu)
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

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            TextView textView = view.FindViewById<TextView>(Resource.Id.MenuViewMenuContentTextView);
            // Rows without the title TextView do nothing.
            if(textView != null)
            {
                var text = textView.Text;
                Intent intent;
                // Matching uses the exact displayed title, so a changed menu text falls through to
                // the generic SelectAction path.
                switch(text)
                {
                    case "外国語をご利用の方":
                        intent = new Intent(this, typeof(MultiLanguageView));
                        StartActivity(intent);
                        return;
                    case "よくある質問":
                        // A setting decides whether the FAQ opens in an external browser or in the
                        // app's FAQ view.
                        if(SettingsManager.Settings.OpenFAQByBrowser)     // FAQをブラウザから開向け
                        {
                            OpenWebBrowser("http://faq.example/category/show/2565?site_domain=bosimofaq002");
                        }
                        else
                        {
                            SupportMenuViewModel.GoToFAQView();
                        }
                        return;
                    case "個人情報保護方針":
                        OpenWebBrowser("http://www.maker.example/?page_id=17");
                        return;
                    default:
                        break;
                }

                // Positions match the adapter's flat list, header placeholders included, so
                // position picks the entry that was drawn; null placeholders are skipped.
                List<SettingMenuContent> menuList = (List<SettingMenuContent>)_listView.Adapter.ItemsSource;
                SettingMenuContent menu = menuList[position];
                if(menu != null)
                {
                    menu.SelectAction.Invoke();
                }
            }
        }
    }
}
