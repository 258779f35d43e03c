/*
 * Lists notifications in an MvxListView through a NoticeAdapter built from the view model's
 * NotificationGroup. Each time the screen resumes, the list is reloaded, marked read and pushed
 * back into the same adapter. Tapping an item opens MainView for child-related notification types,
 * or passes the item to the view model's command for any other type. Three of the types also log
 * an analytics event. Leaving the screen starts an asynchronous update of the badge total.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Content.PM;
using GarviDor.Core.ViewModels;
using GarviDor.Core.Enums;
using MvvmCross.Binding;
using GarviDor.Core.Views;
using Android.Support.V4.App;
using GarviDor.Droid.Utils;
using MvvmCross.Platforms.Android.Binding.Views;

namespace GarviDor.Droid.Views
{
    [Activity(
        Name = "garvidor.droid.views.NoticeView",
        ScreenOrientation = ScreenOrientation.Portrait,
        Label = "お知らせ一覧"
    )]
    public class NoticeView : MvxActionBarActivity, AdapterView.IOnItemClickListener
    {
        /// <summary>
        /// Kept so OnResume and OnItemClick can reach the adapter.
        /// </summary>
        private MvxListView _listView;

        private NoticeViewModel NoticeViewModel
        {
            get { return this.ViewModel as NoticeViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.NoticeView);
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.Elevation = 0;            
            _listView = FindViewById<MvxListView>(Resource.Id.NoticeListView);
            // The adapter is created only here. Later refreshes reuse it through SetSourceList.
            NoticeAdapter adapter = new NoticeAdapter(this, this.BindingContext as MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext ,NoticeViewModel.NotificationGroup);
            _listView.Adapter = adapter;
            _listView.OnItemClickListener = this;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The cast depends on OnCreate having assigned a NoticeAdapter.
            NoticeAdapter adapter = (NoticeAdapter)_listView.Adapter;
            // The list is loaded and marked read before it is handed to the adapter, so the redraw
            // shows the updated state.
            this.NoticeViewModel.LoadNotificationList();
            this.NoticeViewModel.SetReadStatu();
            adapter.SetSourceList(NoticeViewModel.NotificationGroup);
            adapter.NotifyDataSetChanged();
        }

        protected override void OnStart()
        {
            base.OnStart();
            GarviDor.Droid.Utils.GAManager.SendStartScreen(this);
        }

        protected override void OnStop()
        {
            // The badge update is posted to the UI thread and not awaited. base.OnStop and the
            // screen-finish event therefore run without waiting for it.
            RunOnUiThread(async () => {
                                    await NoticeViewModel.UpdateBadgeTotalAsync();
                             });
            base.OnStop();   
            GarviDor.Droid.Utils.GAManager.SendFinishScreen(this);
        }

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
                // Home finishes this activity and returns to the one below it in the back stack.
                Finish();
				return true;
			}
            else if(item.ItemId == Resource.Id.MainMenu) 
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

        #region AdapterView.IOnItemClickListener implementation
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            //タップされたセル行を取得
            List<NotificationContent> notificationList = (List<NotificationContent>)this._listView.Adapter.ItemsSource;
            NotificationContent currentNotice = notificationList[position];

            // These three types open MainView on the notification's child, with the return to the
            // calendar turned off.
            if (currentNotice.NotificationType == (int)NotificationTypeEnum.ProgramNotification 
                || currentNotice.NotificationType == (int)NotificationTypeEnum.SuitableNotification
                || currentNotice.NotificationType == (int)NotificationTypeEnum.ChildAlerm)
            {
                var intent = new Android.Content.Intent(this, typeof(MainView));
                intent.PutExtra("garvidor.droid.views.MainView.CurrentChildId", currentNotice.ChildId);
                intent.PutExtra("garvidor.droid.views.MainView.ShouldGoBackToCalendar", false);
                StartActivity(intent);
            }
            else if (currentNotice.NotificationType == (int)NotificationTypeEnum.JiimoNotification)
            {
                // Jiimo notifications also pass their link URL to MainView along with the child
                // id.
                var intent = new Android.Content.Intent(this, typeof(MainView));
                intent.PutExtra("garvidor.droid.views.MainView.CurrentChildId", currentNotice.ChildId);
                intent.PutExtra("garvidor.droid.views.MainView.JiimoNotificationUrl", currentNotice.LinkURL);
                StartActivity(intent);
            }
            else
            {
                NoticeViewModel.NoticeItemSelectedCommand.Execute(currentNotice);
            }

            // Runs after navigation. It covers only operation, suitable and program notifications;
            // other types log nothing.
            switch(currentNotice.NotificationType){
                case (int)NotificationTypeEnum.OperationNotification:
                    GarviDor.Droid.Utils.GAManager.SendEvent("お知らせ一覧", "タップ", "運営からのお知らせ");
                    break;
                case (int)NotificationTypeEnum.SuitableNotification:
                    GarviDor.Droid.Utils.GAManager.SendEvent("お知らせ一覧", "タップ", "予防接種のお知らせ");
                    break;
                case (int)NotificationTypeEnum.ProgramNotification:
                    GarviDor.Droid.Utils.GAManager.SendEvent("お知らせ一覧", "タップ", "予防接種予定日お知らせ");
                    break;
                default:
                    break;
            }
        }

        #endregion
    }
}
