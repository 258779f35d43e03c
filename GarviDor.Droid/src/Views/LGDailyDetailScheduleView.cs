/*
 * Shows one day's schedule as a list inside the daily pager. OnCreateView builds the adapter with
 * an empty list and hands it the view model's edit and memo actions. It also binds a progress
 * dialog to IsConnecting. OnResume reloads the day's records from the view model every time.
 * Tapping a completed vaccine item opens MainView for that child; any other item goes to the view
 * model's SelectCommand.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarviDor.Core;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Messages;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System.Collections.Generic;
using Activity = Android.App.Activity;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// デイリー予定詳細画面
    /// </summary>
    public class LGDailyDetailScheduleView : MvxFragment, AdapterView.IOnItemClickListener
    {
        /// <summary>
        /// DailyScheduleViewModel
        /// 日にち詳細画面
        /// </summary>
        private LGDailyDetailScheduleViewModel LGDailyDetailScheduleViewModel => ViewModel as LGDailyDetailScheduleViewModel;
        /// <summary>
        /// ListView定義
        /// </summary>
        private MvxListView _listView;
        /// <summary>
        /// ListViewAdapter
        /// </summary>
        private LGDailyDetailScheduleViewAdapter _scheduleAdapter;
        /// <summary>
        /// Its visibility is bound to the view model's IsConnecting in OnCreateView.
        /// </summary>
        private CustomProgressDialog ProgressDialog;
        /// <summary>
        /// Override OnCreateView
        /// </summary>
        /// <param name="inflater"></param>
        /// <param name="container"></param>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The layout is inflated without a parent; the returned view becomes the fragment's
            // root.
            var view = this.BindingInflate(Resource.Layout.LGDailyDetailScheduleView, null);

            _listView = (MvxListView)view.FindViewById(Resource.Id.dailyScheduleListView);
            // The adapter starts with an empty list; ReloadSchedule fills it on each resume.
            _scheduleAdapter = new LGDailyDetailScheduleViewAdapter(Activity, BindingContext as MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext, new List<LGDailyScheduleGroup>());
            //Set onclick listener
            _scheduleAdapter.OpenInputScheduleViewAction = LGDailyDetailScheduleViewModel.OpenInputScheduleViewAction;
            _scheduleAdapter.OpenChangeScheduleViewAction = LGDailyDetailScheduleViewModel.OpenChangeScheduleViewAction;
            _scheduleAdapter.OpenMhScheduleEditViewAction = LGDailyDetailScheduleViewModel.OpenMhScheduleEditViewAction;
            _scheduleAdapter.SaveMemoAction = LGDailyDetailScheduleViewModel.SaveMemoAction;
            _listView.Adapter = _scheduleAdapter;
            _listView.OnItemClickListener = this;
            ProgressDialog = new CustomProgressDialog(Activity,"",true,false);
            var set = this.CreateBindingSet<LGDailyDetailScheduleView, LGDailyDetailScheduleViewModel>();
            // The dialog is shown while the view model reports a connection in progress and hidden
            // otherwise.
            set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
            set.Apply();
            return view;
        }

        /// <summary>
        /// ListViewのItemクリックイベント
        /// </summary>
        /// <param name="parent">parent</param>
        /// <param name="view">view</param>
        /// <param name="position">index</param>
        /// <param name="id">id</param>
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // The tapped position indexes the adapter's ItemsSource directly.
            var data = (_listView.Adapter.ItemsSource as List<LGDailyScheduleContent>)[position];
            // ワクチン予定
            if(data.ScheduleType == (int)GarviDor.Core.Enums.DailyScheduleTypeEnum.VaccineItem && data.VaccineStatus == 1)
            {
                Intent intent = new Intent(Activity, typeof(MainView));
                intent.PutExtra("garvidor.droid.views.MainView.CurrentChildId", data.ChildId);

                // If the hosting activity was opened from a notification, its intent carries a
                // date extra. MainView is then told not to return to the calendar; when opened
                // from the list, it is told to return.
                if (!string.IsNullOrEmpty(Activity.Intent.GetStringExtra(BaseNotificationUtil.DateKey)))
                {
                    // 通知からgroupを表示する
                    intent.PutExtra("garvidor.droid.views.MainView.ShouldGoBackToCalendar", false);
                }
                else
                {
                    // 一覧画面からgroupを表示する
                    intent.PutExtra("garvidor.droid.views.MainView.ShouldGoBackToCalendar", true);
                }
                StartActivity(intent);
                // The hosting activity finishes after launching MainView, so it leaves the back
                // stack.
                Activity.Finish();
            }
            else
            {
                // Every item that is not a completed vaccine item is handed to the view model's
                // SelectCommand.
                LGDailyDetailScheduleViewModel.SelectCommand.Execute(data);
            }
        }
        /// <summary>
        /// Override OnResume
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            // Reloading on every resume means returning from an edit screen shows the current
            // records.
            ReloadSchedule();
        }

        /// <summary>
        /// 予定の再取得
        /// </summary>
        private void ReloadSchedule()
        {
            this.LGDailyDetailScheduleViewModel.GetDateScheduleRecord();
            // The records are fetched first, then the list is handed to the adapter and the list
            // is redrawn.
            this._scheduleAdapter.SetScheduleList(this.LGDailyDetailScheduleViewModel.ScheduleList);

            this._scheduleAdapter.NotifyDataSetChanged();
        }
    }
}
