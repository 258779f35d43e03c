/*
 * Presents a dialog-themed list of genres the user can toggle. The ListView uses a
 * GenreSelectListViewAdapter built over the view model's GenreInfo list. A row tap flips that
 * item's IsSelected flag and shows or hides the row's check image to match. The register button's
 * handler here only sends an analytics event. The back key is consumed, so the up action is the
 * only way this class closes itself.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using GarviDor.Core.ViewModels;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// ScreenOrientation.Behind takes the orientation of the activity beneath this one.
    /// </summary>
    [Activity(
        Theme = "@style/GenreDialog",
        Label = "配信を希望する情報のジャンル  選択",
        LaunchMode = LaunchMode.SingleTask,
        ScreenOrientation = ScreenOrientation.Behind,
        WindowSoftInputMode = SoftInput.AdjustResize,
        Name = "garvidor.droid.views.LoginProfileGenreSelectView")]
    public class LoginProfileGenreSelectView : MvxActionBarActivity, AdapterView.IOnItemClickListener
    {
        private ListView _listView;
        private GenreSelectListViewAdapter _adapter;
        private Button _loginProfileGenreButton;

        protected CustomProgressDialog ProgressDialog;
        public LoginProfileGenreSelectViewModel LoginProfileGenreSelectViewModel
        {
            get
            {
                return ViewModel as LoginProfileGenreSelectViewModel;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.LoginProfileGenreSelectView);
            ProgressDialog = new CustomProgressDialog(this, "", true, false);
            var set = this.CreateBindingSet<LoginProfileGenreSelectView, LoginProfileGenreSelectViewModel>();
            set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
            set.Apply();

            _listView = FindViewById<ListView>(Resource.Id.listview_genre_select);
            // The adapter receives the same GenreInfo list that OnItemClick indexes by position,
            // so row positions and list indices must stay aligned.
            _adapter = new GenreSelectListViewAdapter(this, BindingContext as MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext, LoginProfileGenreSelectViewModel.GenreInfo);
            _listView.Adapter = _adapter;
            _listView.OnItemClickListener = this;

            _loginProfileGenreButton = FindViewById<Button>(Resource.Id.LoginProfileGenreButton);
            // This handler only records the tap in analytics.
            _loginProfileGenreButton.Click += (a, b) =>
            {
                Utils.GAManager.SendEvent("配信希望ジャンルの登録ポップアップ", "タップ", "登録する");
            };
        }

        protected override void OnStart()
        {
            base.OnStart();
            Utils.GAManager.SendStartScreen(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            Utils.GAManager.SendFinishScreen(this);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The first Back press is consumed without finishing; repeats and other keys return false
        /// and skip base handling.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back && e.RepeatCount == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The flag is flipped first and the icon is set from the new value; an unselected item
        /// becomes selected and its check image becomes Visible, and a second tap sets it back to
        /// Gone.
        /// </summary>
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            ImageView check = view.FindViewById<ImageView>(Resource.Id.image_checkbox_selected);

            LoginProfileGenreSelectViewModel.GenreInfo[position].IsSelected = !LoginProfileGenreSelectViewModel.GenreInfo[position].IsSelected;

            check.Visibility = LoginProfileGenreSelectViewModel.GenreInfo[position].IsSelected ? ViewStates.Visible : ViewStates.Gone;
        }

    }
}
