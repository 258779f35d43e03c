/*
 * Pages through days of schedule in a ViewPager, one detail fragment per date taken from the view
 * model's date list. OnCreate reads a date from a notification intent first, then builds the
 * custom action bar and the pager, sets the date label and subscribes to data sync messages. A
 * later intent reloads the pager once, through the isFromNewIntent flag. Dates are compared as
 * "yyyy/MM/dd" strings, and the action bar label shows the adapter's CurrentDate. The previous and
 * next buttons are shown or hidden by the view model's CanScroll, and a data sync finishes the
 * activity if the selected date no longer exists.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GarviDor.Core;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Droid.Views.Common;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.App;
using System;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// 日にち詳細画面
    /// </summary>
    [Activity(Name = "garvidor.droid.views.LGDailyScheduleView", Label = "日にち詳細画面",
              ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class LGDailyScheduleView : MvxActionBarActivity
    {
        /// <summary>
        /// 日にち詳細画面のAdapter
        /// </summary>
        private LGDailyScheduleViewAdapter _adapter;
        /// <summary>
        /// 日にち詳細画面のViewPager
        /// </summary>
        private NoScrollViewPager _viewPager;
        /// <summary>
        /// 現在の日付表示用Label
        /// </summary>
        private TextView _currentDateLabel;
        /// <summary>
        /// Messenger
        /// </summary>
        private IMvxMessenger _messenger;
        /// <summary>
        /// The messenger is resolved from the IoC container on first use and reused afterwards.
        /// </summary>
        public IMvxMessenger Messenger
        {
            get
            {
                if (_messenger == null)
                    _messenger = MvvmCross.Mvx.Resolve<IMvxMessenger>();
                return _messenger;
            }
        }
        /// <summary>
        /// The token is kept so that OnDestroy can unsubscribe.
        /// </summary>
        private MvxSubscriptionToken _dataSyncToken;
        private ImageView prevDayBtn;
        private ImageView nextDayBtn;
        /// <summary>
        /// DailyScheduleViewModel
        /// 日にち詳細画面
        /// </summary>
        public LGDailyScheduleViewModel LGDailyScheduleViewModel => ViewModel as LGDailyScheduleViewModel;
        /// <summary>
        /// Static, so other code can check it: it is true from OnCreate until OnDestroy.
        /// </summary>
        public static bool IsExisit;
        /// <summary>
        /// OnNewIntent sets this flag, and ProcessInforFromPushNotification clears it when it
        /// reloads the pager.
        /// </summary>
        private bool isFromNewIntent = false;

        /// <summary>
        /// Override OnCreate
        /// </summary>
        /// <param name="bundle"></param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // setContentView
            SetContentView(Resource.Layout.DailyScheduleView);
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.Elevation = 0;

            // Any date delivered in the intent reaches the view model through Init before the
            // pager is built. The flag is false here, so this call does no loading itself.
            ProcessInforFromPushNotification(this.Intent);
            _viewPager = FindViewById<NoScrollViewPager>(Resource.Id.detailScheduleViewPager);

            // カスタムメニューを表示
            SetCustomActionBar();
            // SetCustomActionBar must come first, because LoadDataViewPager and the label line use
            // the buttons and label it creates.
            LoadDataViewPager();
            // The label shows year, month and day with Japanese unit characters; each page change
            // rewrites it the same way.
            _currentDateLabel.Text = (_adapter.CurrentDate.ToString("yyyy年MM月dd日"));
            _viewPager.IsCanScroll = true;
            // The subscription is held weakly and delivered on the main thread.
            _dataSyncToken = Messenger.SubscribeOnMainThread<DataSyncMessage>(message => DataSyncFinished(message), MvxReference.Weak);
            IsExisit = true;
        }
      
        /// <summary>
        /// Android.App.Activity
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            Utils.GAManager.SendStartScreen(this);
        }
        /// <summary>
        /// Android.App.Activity
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            Utils.GAManager.SendFinishScreen(this);
        }
        protected override void OnResume()
        {
            base.OnResume();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // 表示中キーボードが表示されていたら、キーボードを隠す
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The keyboard is hidden before navigating back, so it does not stay open over the
                // previous screen.
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                if (imm != null && imm.IsActive)
                {
                    imm.HideSoftInputFromWindow((_viewPager as View).WindowToken, 0);
                }

                // 遷移して元にもどるのBackキー処理
                OnBackPressed();
                return true;
            }
            if (item.ItemId == Resource.Id.MainMenu)
            {
                ShowMenuView();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribing here stops sync messages from reaching a destroyed activity.
            Messenger.Unsubscribe<DataSyncMessage>(_dataSyncToken);
            IsExisit = false;
        }

        public void DataSyncFinished(DataSyncMessage message)
        {
            // After a sync, the selected date is looked up in the refreshed list. If it was
            // removed, the index is -1 and the activity closes. Otherwise the pager is rebuilt on
            // that date without animation.
            int currentItem = LGDailyScheduleViewModel.GetDateList().FindIndex(x => x.Equals(LGDailyScheduleViewModel.SelectedDate.ToString("yyyy/MM/dd")));
            if (currentItem >= 0)
            {
                _adapter.SetDateList(LGDailyScheduleViewModel.GetDateList());
                _adapter.CurrentPosition = currentItem;
                _adapter.NotifyDataSetChanged();
                _viewPager.SetCurrentItem(currentItem, false);
            }
            else
            {
                Finish();
            }
        }

        /// <summary>
        /// ActionBarのCutomのメソッド
        /// </summary>
        private void SetCustomActionBar()
        {
            var actionBar = SupportActionBar;
            actionBar.SetDisplayShowCustomEnabled(true);
            actionBar.SetDisplayShowTitleEnabled(false);
            actionBar.SetDisplayHomeAsUpEnabled(true);

            var view = this.LayoutInflater.Inflate(Resource.Layout.DailyScheduleActionBar, null);
            _currentDateLabel = view.FindViewById<TextView>(Resource.Id.actionBarTitle);
            prevDayBtn = view.FindViewById<ImageView>(Resource.Id.actionBarPrevDateBtn);
            nextDayBtn = view.FindViewById<ImageView>(Resource.Id.actionBarNextDateBtn);

            // Each button moves the pager one page. The PageSelected handler then updates the
            // label, the selected date and the button visibility.
            prevDayBtn.Click += (sender, e) => _viewPager.SetCurrentItem(_adapter.CurrentPosition - 1, true);
            nextDayBtn.Click += (sender, e) => _viewPager.SetCurrentItem(_adapter.CurrentPosition + 1, true);

            actionBar.SetCustomView(view, new Android.Support.V7.App.ActionBar.LayoutParams(Android.Support.V7.App.ActionBar.LayoutParams.MatchParent, Android.Support.V7.App.ActionBar.LayoutParams.MatchParent, (int)GravityFlags.Center));

            (view.Parent as Android.Support.V7.Widget.Toolbar).ContentInsetStartWithNavigation = 0;
        }

        private void ProcessInforFromPushNotification(Intent intent)
        {
            // Without a date extra nothing changes, and the view model keeps its current date.
            string eventDateString = intent.GetStringExtra(BaseNotificationUtil.DateKey);
            if (string.IsNullOrEmpty(eventDateString))
            {
                return;
            }
            LGDailyScheduleViewModel.Init(eventDateString);

            //ProcessInforFromPushNotification function will be run twice time, and if one is run in OnNewIntent, then
            //LoadDataViewPager will be called twice, The results of the two times loads are not equal,this can cause many problems.
            //so in order to avoid that, just loads it once in the OnNewIntent
            if (isFromNewIntent)
            {
                isFromNewIntent = false;
                LoadDataViewPager();
                _currentDateLabel.Text = (_adapter.CurrentDate.ToString("yyyy年MM月dd日"));
            }

        }
        protected override void OnNewIntent(Intent intent)
        {
            //当调用这个方法，就把Field变量isfromNewIntent变为true，方便LoadDataViewPager只运行一次
            isFromNewIntent = true;
            base.OnNewIntent(intent);
            // If the new intent has no date, the early return leaves the flag set until a later
            // intent does carry one.
            ProcessInforFromPushNotification(intent);
        }
        /// <summary>
        /// 日にち詳細画面のAdapterInit
        /// </summary>
        public void LoadDataViewPager()
        {
            var selectedDateString = LGDailyScheduleViewModel.SelectedDate.ToString("yyyy/MM/dd");
            List<string> dateList = LGDailyScheduleViewModel.GetDateList();



            // A selected date with no entry is inserted and the list is sorted. Zero-padded
            // "yyyy/MM/dd" strings sort in date order, so "2/05" lands between "2/01" and "2/09".
            if (dateList.IndexOf(selectedDateString) < 0)
            {
                dateList.Add(selectedDateString);
                dateList = dateList.OrderBy(o => o).ToList();
            }


            var itemNumber = dateList.Count;
            // Both buttons are hidden for a single date. ShowOrHidePageChangeButton then sets them
            // again from CanScroll a few lines below.
            if (itemNumber == 1)
            {
                prevDayBtn.Visibility = ViewStates.Invisible;
                nextDayBtn.Visibility = ViewStates.Invisible;
            }
            _adapter = new LGDailyScheduleViewAdapter(this.SupportFragmentManager, this, dateList, LGDailyScheduleViewModel.DailyDetailScheduleViewModelList);
            _adapter.CurrentDate = LGDailyScheduleViewModel.SelectedDate;
            ShowOrHidePageChangeButton(LGDailyScheduleViewModel.SelectedDate);
            // ViewPagerの表示する位置を調整
            var predicate = new System.Predicate<string>(x => x.Equals(_adapter.CurrentDate.ToString("yyyy/MM/dd")));
            // The index is found because the selected date was inserted above if it was missing.
            var currentItem = dateList.FindIndex(predicate);
            _adapter.CurrentPosition = currentItem;
            _viewPager.Adapter = _adapter;
            // The pager keeps one page on each side of the current one alive.
            _viewPager.OffscreenPageLimit = 1;
            _viewPager.SetCurrentItem(currentItem, false);
            // The handler is attached on each call of this method. If the view model's date list
            // has changed size, the new list is swapped in and the pager jumps back to the
            // selected date. Since _clearTempMemoFlag starts true and is only ever set false here,
            // this swap happens at most once per activity instance.
            _viewPager.PageSelected += (sender, e) =>
            {
                _adapter.CurrentPosition = e.Position;
                _currentDateLabel.Text = (_adapter.CurrentDate.ToString("yyyy年MM月dd日"));
                LGDailyScheduleViewModel.SelectedDate = _adapter.CurrentDate;
                ShowOrHidePageChangeButton(LGDailyScheduleViewModel.SelectedDate);
                List<string> newDateList = LGDailyScheduleViewModel.GetDateList();
                if (dateList.Count != newDateList.Count && _clearTempMemoFlag)
                {
                    _clearTempMemoFlag = false;
                    if (newDateList.Count == 1)
                    {
                        prevDayBtn.Visibility = ViewStates.Invisible;
                        nextDayBtn.Visibility = ViewStates.Invisible;
                    }

                    _adapter.SetDateList(newDateList);
                    currentItem = newDateList.FindIndex(predicate);
                    _adapter.CurrentPosition = currentItem;
                    _adapter.NotifyDataSetChanged();
                    _viewPager.SetCurrentItem(currentItem, false);
                }
            };
        }

        /// <summary>
        /// Backボタンが押された時の動作
        /// MVvmCrossの場合は、Back遷移は簡単に使われた
        /// </summary>
        public override void OnBackPressed()
        {
            // When this activity is the task root, for example after a notification, the view
            // model navigates to the main view first; the activity finishes in either case.
            if (IsTaskRoot)
            {
                LGDailyScheduleViewModel.BackToMainView();
            }
            Finish();
        }

        /// <summary>
        ///左右移動の印の表示非表示をコントロールする
        /// </summary>
        public void ShowOrHidePageChangeButton(DateTime selectedDate)
        {
            // CanScroll is asked for one day forward and one day back. A button is visible only
            // when its direction is allowed.
            bool nextDayBtnCanScroll = LGDailyScheduleViewModel.CanScroll(selectedDate, +1);
            bool prevDayBtnCanScroll = LGDailyScheduleViewModel.CanScroll(selectedDate, -1);
            if (!nextDayBtnCanScroll)
            {
                nextDayBtn.Visibility = ViewStates.Invisible;
            }
            else
            {
                nextDayBtn.Visibility = ViewStates.Visible;
            }
            if (!prevDayBtnCanScroll)
            {
                prevDayBtn.Visibility = ViewStates.Invisible;
            }
            else
            {
                prevDayBtn.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Starts true; the page change handler clears it after swapping in a changed date list.
        /// </summary>
        bool _clearTempMemoFlag = true;
    }
}
