/*
 * Wraps an Android Dialog styled with CustomAlertDialogTheme whose body is the built-in message
 * layout, a caller's layout resource or a caller's view. Every constructor records where the
 * content comes from and then calls OnCreate. OnCreate inflates a layout only when no view was
 * passed, and only for the message layout it wires the cancel image to Dismiss and fills in the
 * message. Show displays the dialog at most once at a time and then clears its window background,
 * while LayoutParams reads or writes the window attributes when a window exists.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Widget;
using GarviDor.Core.Utils;

namespace GarviDor.Droid
{
    public class CustomAlertDialog
    {
        private static readonly int DIALOG_MAX_WIDTH = 290;

        protected Context _context = null;
        protected Dialog _dialog = null;
        protected FrameLayout _content = null;
        protected ImageView _cancelButton = null;
        private View _contentView = null;
        private int _contentViewRes = 0;
        private bool _useCustomView = false;
        protected TextView _messageField = null;
        private string Message = null;
        public bool ShowCancelBtn = true;

        public WindowManagerLayoutParams LayoutParams
        {
            get
            {
                if (_dialog != null && _dialog.Window != null)
                {
                    return _dialog.Window.Attributes;
                }
                else
                {
                    // Without a window this is a fresh default object, and the setter ignores
                    // values in the same case, so edits made then are never applied.
                    return new WindowManagerLayoutParams();
                }
            }
            set
            {
                if (_dialog != null && _dialog.Window != null)
                {
                    _dialog.Window.Attributes = value;
                }
            }
        }

        public CustomAlertDialog(Context context, string message)
        {
            _context = context;
            this.Message = message;
            _useCustomView = false;
            _contentViewRes = Resource.Layout.DialogContent;
            OnCreate();
        }

        public CustomAlertDialog(Context context, int contentLayoutRes)
        {
            _context = context;
            _useCustomView = true;
            _contentViewRes = contentLayoutRes;
            OnCreate();
        }

        /// <summary>
        /// A non-null view is used as given: OnCreate skips inflation and attaches no handlers or
        /// message text to it.
        /// </summary>
        public CustomAlertDialog(Context context, View contentView)
        {
            _context = context;
            if (contentView != null)
            {
                _contentView = contentView;
                _useCustomView = true;
            }
            OnCreate();
        }

        protected void OnCreate()
        {
            var layoutInflater = LayoutInflater.FromContext(_context);

            _dialog = new Dialog(_context, Resource.Style.CustomAlertDialogTheme);
            if (_contentView == null)
            {
                _contentView = layoutInflater.Inflate(_contentViewRes, null);
                // Custom layouts get no handlers here, so any close control in them has to be
                // wired by the caller.
                if (_useCustomView == false)
                {
                    _contentView.FindViewById<ImageView>(Resource.Id.dialogCancel).Click += (sender, e) =>
                    {
                        Dismiss();
                    };
                    _messageField = _contentView.FindViewById<TextView>(Resource.Id.dialogMessageField);
                    _messageField.Text = Message;
                }
            }
            _dialog.SetContentView(_contentView);
        }

        public void Show()
        {
            if (_dialog == null || _dialog.IsShowing)
            {
                return;
            }
            _dialog.Show();
            // The background is set after Show, once the window is in use, so the window's own
            // background no longer shows around the content view.
            _dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
        }

        public void Dismiss()
        {
            _dialog.Dismiss();
        }
    }
}
