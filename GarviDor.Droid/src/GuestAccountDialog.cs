/*
 * Shows a non-cancelable dialog built from the guest account layout. One button runs the caller's
 * action and the other only closes the dialog. The dialog is built lazily on the first Show and
 * reused on later calls. Each button dismisses the dialog and records an analytics event that
 * names the button tapped.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using static Android.App.AlertDialog;
using GarviDor.Droid.Utils;

namespace GarviDor.Droid {
    public class GuestAccountDialog {
        protected Context _context;
        protected AlertDialog _dialog = null;
        protected string _title;
        protected string _confirmButton;
        protected Action _okAction;
        protected View _view;

        public GuestAccountDialog(Context context, Action okAction) {
            _context = context;
            _okAction = okAction;
        }

        protected void Create() {
            LayoutInflater inflater = LayoutInflater.FromContext(_context);
            _view = inflater.Inflate(Resource.Layout.GuestAccountDialog, null);
            var gotoSettingBtn = (_view.FindViewById(Resource.Id.GotoAccountSetting) as Button);
            var closeBtn = (_view.FindViewById(Resource.Id.CloseGuestDialog) as Button);

            // SetCancelable(false) keeps back presses and outside taps from closing the dialog, so
            // only the two buttons can close it.
            _dialog = new Builder(_context, Resource.Style.TwitterDialog_Show)
                    .SetCancelable(false)
                    .Create();
            gotoSettingBtn.Click += (object sender, EventArgs e) => {
                // Dismisses before invoking the action. A null action is skipped, but the
                // analytics event is still sent.
                _dialog.Dismiss();
                _okAction?.Invoke();
                GAManager.SendEvent("バックアップ設定ポップアップ", "タップ", "いますぐ設定", null);
            };

            closeBtn.Click += (object sender, EventArgs e) => {
                _dialog.Dismiss();
                GAManager.SendEvent("バックアップ設定ポップアップ", "タップ", "あとで再通知", null);
            };
        }

        public void Show() {
            if (_dialog == null) {
                Create();
            }

            if (!_dialog.IsShowing) {
                _dialog.Show();
                // The dialog is built without content, so the inflated view is attached right
                // after Show. Calling Show again while the dialog is visible does nothing.
                _dialog.SetContentView(_view);
            }
        }
    }
}
