/*
 * Shows the settings menu as a sectioned list. SettingMenuAdapter flattens the view model's groups
 * into one list in which a null entry marks each section's spacer row, and builds either a spacer
 * or a titled row from that. SettingMenuView creates the adapter once in OnCreate and shows the
 * app version under the list. On every resume it reloads the menu data, swaps the adapter's lists
 * and tells the list view to redraw.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Content.PM;
using MvvmCross.Platforms.Android.Views;
using GarviDor.Core.ViewModels;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using GarviDor.Droid.Utils;
using MvvmCross;
using System.Collections.Generic;
using GarviDor.Core.Utils;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Plugin.Messenger;

namespace GarviDor.Droid.Views
{
    public class SettingMenuAdapter : MvxAdapter
    {
        Context _context;

        /// <summary>
        /// Flat row list, holding null at each section spacer position.
        /// </summary>
        List<SettingMenuContent> _list;

        /// <summary>
        /// Group keys in group order, kept parallel to _sectionIndexList.
        /// </summary>
        List<string> _sectionList;

        /// <summary>
        /// Position in _list of each section's null spacer entry.
        /// </summary>
        List<int> _sectionIndexList;

        public SettingMenuAdapter(Context context, MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext bindingContext, List<SettingListGroup> list) : base(context, bindingContext)
        {
            _context = context;
            _list = new List<SettingMenuContent>();
            _sectionList = new List<string>();
            _sectionIndexList = new List<int>();

            // The lists must exist before AddList, which only appends to them.
            AddList(list);

            this.ItemsSource = _list;
        }

        private void AddList(List<SettingListGroup> list)
        {
            // Example: group A with two items and group B with one give _list [null, a1, a2, null,
            // b1], _sectionList [A, B] and _sectionIndexList [0, 3]. An empty group still adds its
            // spacer row.
            int i = 0;
            foreach (SettingListGroup settingListGroup in list)
            {
                _list.Add(null);
                _sectionList.Add(settingListGroup.Key);
                _sectionIndexList.Add(i);
                i++;
                foreach (SettingMenuContent settingMenuContent in settingListGroup)
                {
                    _list.Add(settingMenuContent);
                    i++;
                }
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A fresh view is inflated on every call; convertView is not used.
            View view = null;
            LayoutInflater inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);

            // Null entries get the spacer layout with no text. Every other entry gets a menu row
            // showing its Title.
            if (_list[position] == null)
            {
                //sectionテーブル
                view = inflater.Inflate(Resource.Layout.Item_SettingMenuViewSection_Space, parent, false);
            }
            else
            {
                //rowテーブル
                view = inflater.Inflate(Resource.Layout.Item_MenuRow, parent, false);
                //TitleをSetする
                var textView = view.FindViewById<TextView>(Resource.Id.MenuViewMenuContentTextView);
                textView.Text = _list[position].Title;
            }

            return view;
        }

        public void SetSourceList(List<SettingListGroup> list)
        {
            // All three lists are replaced rather than cleared, and ItemsSource is pointed at the
            // new one. Callers still have to call NotifyDataSetChanged, as
            // RefreshVaccineSchedulesListView does.
            _list = new List<SettingMenuContent>();
            _sectionList = new List<string>();
            _sectionIndexList = new List<int>();

            AddList(list);

            this.ItemsSource = _list;
        }
    }

    [Activity(
        Name = "garvidor.droid.views.SettingMenuView",
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleInstance,
        Label = "設定"
    )]
    public class SettingMenuView : MvxActionBarActivity
    {
        #region Controls
        private ListView _listView;
        #endregion

        public SettingMenuViewModel SettingMenuViewModel
        {
            get { return this.ViewModel as SettingMenuViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SettingMenuView);

            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.NavigationMode = (int)ActionBarNavigationMode.Standard;
            this.SupportActionBar.Elevation = 0;

            _listView = FindViewById<ListView>(Resource.Id.newSettingMenuListView);
            // Built once from the current groups. OnResume refreshes the data through
            // SetSourceList.
            SettingMenuAdapter adapter = new SettingMenuAdapter(this, this.BindingContext as MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext, SettingMenuViewModel.SettingMenuContentList);
            _listView.Adapter = adapter;

            // The package's version name is formatted into the AppVersionName string resource and
            // shown under the list.
            string version = this.PackageManager.GetPackageInfo(this.PackageName, 0).VersionName;
            TextView txtVersion = FindViewById<TextView>(Resource.Id.txtVersion);
            string versionStr = GetString(Resource.String.AppVersionName, version);
            txtVersion.Text = versionStr;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Reloads on every resume, so changes made on other screens appear when the user
            // returns.
            RefreshVaccineSchedulesListView();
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

        #region actionbar
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Home starts MainView rather than finishing this activity.
                var intent = new Android.Content.Intent(this, typeof(MainView));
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
            this.MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return base.OnCreateOptionsMenu(menu);
        }
        #endregion
        #region view model methods
        /// <summary>
        /// Reloads the menu data, gives it to the existing adapter and redraws. This relies on
        /// OnCreate having assigned a SettingMenuAdapter.
        /// </summary>
        private void RefreshVaccineSchedulesListView()
        {
            SettingMenuViewModel.LoadMenuContentData();
            SettingMenuAdapter adapter = (SettingMenuAdapter)_listView.Adapter;
            adapter.SetSourceList(SettingMenuViewModel.SettingMenuContentList);
            adapter.NotifyDataSetChanged();
        }
        #endregion
    }
}
