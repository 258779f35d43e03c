/*
 * Shows a dialog with caller-set text and optional color theming, rebuilt after each close.
 * Callers set the text, and when child color choice is enabled in settings, also the title color,
 * text background and two corner drawables, all before Show. Show inflates the layout on demand,
 * applies these values and displays it over a transparent window. The close button dismisses the
 * dialog, disposes it and forgets it. The next Show therefore builds a new dialog with the current
 * property values.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using GarviDor.Core.Utils;

namespace GarviDor.Droid
{
    public class UsefulInfoDetailDialog
    {
        protected Context _context;
        protected Android.App.AlertDialog _dialog = null;
        /// <summary>
        /// Assigned when the view is built and not cleared on close. Until the next build reassigns
        /// it, setting UsefulInfoText after a close writes into the discarded view.
        /// </summary>
        TextView _textView;

        #region プロパティ

        private string _usefulInfoText;
        public string UsefulInfoText
        {
            get { return _usefulInfoText; }
            set { 
                _usefulInfoText = value;
                // Before the first Show the text is only stored and is copied into the view when it
                // is built; after that, setting it updates the visible text.
                if (_textView != null)
                {
                    _textView.Text = _usefulInfoText;
                }
            }
        }

        /// <summary>
        /// The theming properties are read only when the view is built. Changing them while the
        /// dialog is showing has no visible effect until the dialog is closed and shown again.
        /// </summary>
        private Color _titleColor;
        public Color TitleColor
        {
            get { return _titleColor; }
            set { _titleColor = value; }
        }

        private Color _textBackColor;
        public Color TextBackColor
        {
            get { return _textBackColor; }
            set { _textBackColor = value; }
        }

        private GradientDrawable _daialogCornerDrawable;
        public GradientDrawable DaialogCornerDrawable
        {
            get { return _daialogCornerDrawable; }
            set { _daialogCornerDrawable = value; }
        }

        private GradientDrawable _closeButtonDrawable;
        public GradientDrawable CloseButtonDrawable
        {
            get { return _closeButtonDrawable; }
            set { _closeButtonDrawable = value; }
        }

        #endregion


        public UsefulInfoDetailDialog(Context context)
        {
            _context = context;
        }

        void OnCreate()
        {
            var inflater = LayoutInflater.FromContext(_context);
            var view = inflater.Inflate(Resource.Layout.UsefulInfoDetailDialog, null);

            var closeDialog = (view.FindViewById(Resource.Id.CloseUsefulInfoDetailDialog) as ImageButton);
            _textView = (view.FindViewById(Resource.Id.UsefulInfoDetailDialogText) as TextView);
            _textView.Text = _usefulInfoText;

            // Without this setting, the four theming properties are ignored and the layout's own
            // colors remain.
            if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
            {
                // テキストの背景色を変更
                var dialog = (view.FindViewById(Resource.Id.UsefulInfoDialog) as FrameLayout);
                var titleUp = (view.FindViewById(Resource.Id.UsefulInfoDetailDialogTitleUp) as TextView);
                var titleDown = (view.FindViewById(Resource.Id.UsefulInfoDetailDialogTitleDown) as TextView);
                var text = (view.FindViewById(Resource.Id.UsefulInfoDetailDialogText) as TextView);
                var close = (view.FindViewById(Resource.Id.CloseUsefulInfoDetailDialog) as ImageButton);

                // カラー選択　タイトル
                titleUp.SetTextColor(TitleColor);
                titleDown.SetTextColor(TitleColor);

                // カラー選択　テキストの背景
                text.SetBackgroundColor(TextBackColor);

                // カラー選択　ダイアログ
                // Dialog設定角丸角の形状は違います。
                // ChildIconAndColorChooseViewと同じ角丸角を使うと、角丸角の真ん中に四角ん形状が出てきます。
                // 違う角丸角を使用
                dialog.SetBackgroundDrawable(DaialogCornerDrawable);

                // カラー選択　閉じるボタン
                close.SetBackgroundDrawable(CloseButtonDrawable);
            }

            // Disposing the dialog and clearing the field makes the next Show rebuild it from the
            // layout, reapplying the text and colors.
            closeDialog.Click += (s, e) =>
            {
                _dialog.Dismiss();
                _dialog.Dispose();
                _dialog = null;
            };

            // SetView gives the dialog its content before it is shown. The other popups in this
            // code attach their view only after Show.
            _dialog = new Android.App.AlertDialog.Builder(_context)
                    .SetView(view)
                    .SetCancelable(false)
                    .Create();

            // The transparent window background removes the default dialog frame, so the layout's
            // own background defines the visible shape.
            _dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
        }

        public void Show()
        {
            if (_dialog == null)
            {
                OnCreate();
            }

            // Calling Show while the dialog is already visible does nothing.
            if (!_dialog.IsShowing)
            {
                _dialog.Show();
            }
        }

    }
}
