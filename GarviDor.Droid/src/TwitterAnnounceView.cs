/*
 * Shows a non-cancelable announcement dialog with a caller-given title and confirm-button text.
 * The dialog is inflated and wired lazily on the first Show and reused afterwards. The confirm
 * button dismisses the dialog and then runs the caller's action, while the image close button only
 * dismisses.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using static Android.App.AlertDialog;
using GarviDor.Droid.Utils;

namespace GarviDor.Droid {
    public class TwitterAnnounceView {
        protected Context _context;
        protected AlertDialog _dialog = null;
        protected string _title;
        protected string _confirmButton;
        protected Action _okaction;

        protected View view;

        public TwitterAnnounceView(Context context, string title, string confirmButton, Action okaction) {
            _context = context;
            _title = title;
            _confirmButton = confirmButton;
            _okaction = okaction;
        }

        /// <summary>
        /// Only the title and the button label are filled in. The content text view is looked up
        /// but keeps the text defined in the layout.
        /// </summary>
        protected void OnCreate() {
            LayoutInflater inflater = LayoutInflater.FromContext(_context);
            view = inflater.Inflate(Resource.Layout.TwitterAnnounceView, null);
            var closeButton = (view.FindViewById(Resource.Id.CloseDialogImg) as ImageButton);
            var gotoSetting = (view.FindViewById(Resource.Id.GotoAccountSetting) as Button);
            var title = (view.FindViewById(Resource.Id.TwitterDialogTitle) as TextView);
            var content = (view.FindViewById(Resource.Id.TwitterDialogContent) as TextView);

            gotoSetting.Text = _confirmButton;
            title.Text = _title;

            _dialog = new Builder(_context, Resource.Style.TwitterDialog_Show)
                    .SetCancelable(false)
                    .Create();
            gotoSetting.Click += (object sender, EventArgs e)=> {
                _dialog.Dismiss();
                _okaction?.Invoke();
            };

            closeButton.Click += (object sender, EventArgs e)=> {
                _dialog.Dismiss();
            };
        }

        public void Show() {
            if(_dialog == null) {
                OnCreate();
            }

            if (!_dialog.IsShowing) {
                _dialog.Show();
                // The dialog is created without content, so the inflated view is attached right
                // after Show. Calling Show again while the dialog is visible does nothing.
                _dialog.SetContentView(view);
            }
        }
    }
}
