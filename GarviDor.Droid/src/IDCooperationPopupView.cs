/*
 * Shows a non-cancelable popup with a caller-given title and content text, in one of two button
 * layouts chosen at construction. When isShow is true, a panel with a delete button and a close
 * button appears; otherwise a single close area appears. The dialog is built lazily on the first
 * Show and kept for later calls. The delete button runs the caller's action and then dismisses.
 * The close buttons only dismiss, and one of them may also send an analytics event.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using static Android.App.AlertDialog;
using GarviDor.Droid.Utils;

namespace GarviDor.Droid {
    public class IDCooperationPopupView {
        protected Context _context;
        protected AlertDialog _dialog = null;
        protected string _title;
        protected string _content;
        protected string _confirmButton;
        protected bool _isFromGuest;
        protected bool _isShow = true;
        protected Action _leftButtonAction;

        protected View view;

        /// <summary>
        /// The constructor always assigns _isShow, so that field's initializer never takes effect.
        /// Omitting the isShow argument therefore gives the single-close layout.
        /// </summary>
        public IDCooperationPopupView(Context context, string title, string content = "", bool isShow = false, Action leftButtonAction = null, bool isFromGuest = false) {
            _context = context;
            _title = title;
            _content = content;
            _isShow = isShow;
            _isFromGuest = isFromGuest;
            _leftButtonAction = leftButtonAction;
        }

        protected void OnCreate() {
            LayoutInflater inflater = LayoutInflater.FromContext(_context);
            view = inflater.Inflate(Resource.Layout.IDCooperationPopupView, null);
            var gotoSetting = (view.FindViewById(Resource.Id.GotoAccountSetting) as Button);
            var closeDialog = (view.FindViewById(Resource.Id.ClosePopup) as Button);
            var title = (view.FindViewById(Resource.Id.CooperationDialogTitle) as TextView);
            var content = (view.FindViewById(Resource.Id.CooperationDialogContent) as TextView);
            var panelView = (view.FindViewById(Resource.Id.IsDeleteLinearLayout) as LinearLayout);
            var closeView = (view.FindViewById(Resource.Id.CloseLinearLayout) as LinearLayout);
            var deleteIDBtn = (view.FindViewById(Resource.Id.DeleteCooperation) as Button);
            var closeIDPop = (view.FindViewById(Resource.Id.CloseDialog) as Button);

            title.Text = _title;
            content.Text = _content;

            _dialog = new Builder(_context, Resource.Style.TwitterDialog_Show)
                    .SetCancelable(false)
                    .Create();
            // Exactly one of the two areas is visible. For example, isShow true shows the delete
            // panel and hides the close area; false does the reverse.
            if (_isShow) {
                panelView.Visibility = ViewStates.Visible;
                closeView.Visibility = ViewStates.Gone;
            } else {
                panelView.Visibility = ViewStates.Gone;
                closeView.Visibility = ViewStates.Visible;
            }
            // Analytics for this button depend on the caller. A guest flow always logs its event.
            // Otherwise an event is logged only when the title equals the completion literal
            // exactly, so any other title closes without an event.
            closeDialog.Click += (object sender, EventArgs e)=> {
                _dialog.Dismiss();
                if (_isFromGuest) {
                    GAManager.SendEvent("バックアップ設定完了ポップアップ", "タップ", "閉じる", null);
                } else if (_title == "連携を完了しました") {
                    GAManager.SendEvent("アカウント連携完了ポップアップ", "タップ", "閉じる");
                }
            };
            closeIDPop.Click += (object sender, EventArgs e)=> {
                _dialog.Dismiss();
            };
            // The action runs before Dismiss, so it executes while the popup is still on screen.
            deleteIDBtn.Click += (object sender, EventArgs e) => {
                _leftButtonAction?.Invoke();
                _dialog.Dismiss();
            };
        }

        public void Show() {
            if(_dialog == null) {
                OnCreate();
            }

            if (!_dialog.IsShowing) {
                _dialog.Show();
                // The inflated view is attached only after Show, because the builder created the
                // dialog without one.
                _dialog.SetContentView(view);
            }
        }
    }
}
