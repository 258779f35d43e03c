/*
 * Hosts the editable health-care contact form. OnCreate binds a progress dialog's visibility to
 * the view model's IsConnecting flag. The first OnResume asks the view model to load the current
 * data, and later resumes leave the form as typed. Touching outside the focused input can hide the
 * soft keyboard. Navigation and screen tracking work as on the display screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using Android.Views.InputMethods;
using MvvmCross.Binding.BindingContext;

namespace GarviDor.Droid.Views
{
    [Activity(Label = "マイ保健師情報", LaunchMode = Android.Content.PM.LaunchMode.SingleTask
              , Name = "garvidor.droid.views.HealthCareInputView"
              , ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait
              , WindowSoftInputMode = SoftInput.StateHidden)]
    public class HealthCareInputView : MvxActionBarActivity
    {
        /// <summary>
        /// Its visibility is driven only by the binding set up in OnCreate, so it appears while the
        /// view model reports a request in progress.
        /// </summary>
        protected CustomProgressDialog ProgressDialog;
        /// <summary>
        /// This flag is not saved in the bundle, so a recreated activity starts at false and loads
        /// the data again, discarding unsaved input.
        /// </summary>
        private bool _isDataLoaded;
        public HealthCareInputViewModel HealthCareInputViewModel => ViewModel as HealthCareInputViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.HealthCareInputView);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Elevation = 0; //影を削除

            // 通信中表示用ダイアログ
            ProgressDialog = new CustomProgressDialog(this, "", true, false);

            // バインディング設定(OptionMenuUtil.cs他で使用)
            var binding = this.CreateBindingSet<HealthCareInputView, HealthCareInputViewModel>();
            // Apply must run after the bindings are declared; until then the dialog does not
            // follow IsConnecting.
            binding.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
            binding.Apply();
        }

        /// <summary>
        /// The data is loaded on the first resume only, so input typed before the screen was left
        /// is kept.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            //画面表示情報の取得
            if (!_isDataLoaded)
            {
                HealthCareInputViewModel.SetHealthCareData();
                _isDataLoaded = true;
            }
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
            return false;
        }

        public override void OnBackPressed()
        {
            Finish();
        }

        // タップでキーボードを閉じる
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // Only a finger-down event can hide the keyboard, and the event is still passed to
            // base afterwards, so the tapped view receives it as usual.
            if (ev.Action == MotionEventActions.Down)
            {
                View v = CurrentFocus;
                // CommonFunction.IsShouldHideInput decides from the focused view and the touch
                // position whether the keyboard should close.
                if (CommonFunction.IsShouldHideInput(v, ev))
                {
                    InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                    if (imm != null)
                        imm.HideSoftInputFromWindow(v.WindowToken, 0);
                }
                return base.DispatchTouchEvent(ev);
            }

            // Every other action follows the platform's default dispatch: the window's view
            // hierarchy gets the event first, and OnTouchEvent runs only when nothing there
            // consumed it.
            if (Window.SuperDispatchTouchEvent(ev))
            {
                return true;
            }
            return OnTouchEvent(ev);
        }
    }
}
