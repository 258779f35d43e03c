/*
 * Shows a dialog-styled activity bound to AccountExistDialogViewModel. The view model's
 * ShouldShowMessage flag picks the close button's background. The close button ends the activity
 * and logs an analytics event whose category depends on DialogTitle. The Back key is swallowed, so
 * it cannot close the dialog, and here the second button's handler only logs an event.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using Android.Views;
using Android.Content;
using Android.Content.PM;

namespace GarviDor.Droid.Views
{
    [Activity(Name = "garvidor.droid.views.AccountExistDialog", Label = "", Theme = "@style/NoticeWebViewStyle", ScreenOrientation = ScreenOrientation.Behind, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class AccountExistDialogView : MvxActionBarActivity
    {
        private Button _closeDialog;
        /// <summary>
        /// Cast of the MvvmCross ViewModel; yields null when the attached view model is of another
        /// type.
        /// </summary>
        private AccountExistDialogViewModel AccountExistDialogViewModel => ViewModel as AccountExistDialogViewModel;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AccountExistDialogView);
            _closeDialog = FindViewById<Button>(Resource.Id.CloseDialog);
            // The alternate background is applied only when the view model says no message is
            // shown; otherwise the layout's own background stays.
            if (!AccountExistDialogViewModel.ShouldShowMessage)
                _closeDialog.SetBackgroundResource(Resource.Drawable.btn_mail_background);
            FindViewById(Resource.Id.CloseDialog).Click += (sender, e) =>
            {
                Finish();
                // Finish only requests closing, so the event below is still sent. The category is
                // chosen by an exact string match on DialogTitle, and any other title falls to the
                // second category.
                if (AccountExistDialogViewModel.DialogTitle == "登録済みアカウントのため、利用できません")
                {
                    GAManager.SendEvent("バックアップ設定エラーポップアップ", "タップ", "閉じる");
                }
                else
                {
                    GAManager.SendEvent("バックアップ設定ポップアップ_ブック共有", "タップ", "閉じる");
                }
            };
            //Open Back Up Setting View For Guest
            FindViewById(Resource.Id.OpenGuestBackupView).Click += (sender, e) =>
            {
                GAManager.SendEvent("バックアップ設定ポップアップ_ブック共有", "タップ", "設定する");
            };
        }


        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }
        protected override void OnResume()
        {
            base.OnResume();
        }
        /// <summary>
        /// Androidのバックキーで戻すの禁止
        /// </summary>
        /// <param name="keyCode"></param>
        /// <param name="e"></param>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Consumes only the first Back press (RepeatCount 0), so the activity stays open.
            // Repeats from a held key and all other keys return false without reaching the base
            // handler.
            if (keyCode == Keycode.Back && e.RepeatCount == 0)
            {
                return true;
            }
            return false;
        }

        public override void Finish()
        {
            base.Finish();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
