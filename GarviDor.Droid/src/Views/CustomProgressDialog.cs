/*
 * Wraps an Android Dialog that shows a non-cancelable progress layout, driven by the single
 * Visible property. The dialog is built on first Show and dropped on Dismiss. Visible therefore
 * reports whether a dialog instance exists, and each showing inflates a fresh one. With autoClose,
 * a one-shot 60-second timer started on Show dismisses the dialog if nothing else has dismissed it
 * first.
 */
using System.Timers;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace GarviDor.Droid.Views
{
    public class CustomProgressDialog
    {
        protected Context _context;

        protected Dialog _dialog;
        protected TextView _messageView;

        protected string _message;
        protected bool _needBackground;
        protected bool _autoClose;

        /// <summary>
        /// Created only when autoClose is true; Show and Dismiss check _autoClose before touching
        /// it.
        /// </summary>
        private Timer Timer;

        public CustomProgressDialog(Context context, string message, bool needBackground = true, bool autoClose = false)
        {
            _context = context;
            _message = message;
            _needBackground = needBackground;
            _autoClose = autoClose;

            if (_autoClose)
            {
                Timer = new Timer();
                // 60000 ms is 60 seconds; with AutoReset false, Elapsed fires once per Start.
                Timer.Interval = 60000;
                Timer.Elapsed += TimeOutAction;
                Timer.AutoReset = false;
            }
        }

        public bool Visible
        {
            get { return _dialog != null; }
            set
            {
                // Setting the current value again does nothing. A repeated true does not re-show
                // the dialog, and false on a dialog that was never shown is a no-op.
                if (value == Visible)
                    return;

                if (value)
                {
                    Show();
                }
                else
                {
                    Dismiss();
                }
            }
        }

        protected void OnCreate()
        {
            var view = LayoutInflater.FromContext(_context).Inflate(Resource.Layout.VerticalProgressDialog, null);
            // Without a background, the message view is never looked up, so _message is not shown
            // even when set; the inflated root is made transparent instead.
            if (_needBackground)
            {
                _messageView = view.FindViewById<TextView>(Resource.Id.progressmessage);
                // An empty message collapses the text view with Gone, so it takes no space in the
                // layout.
                if (string.IsNullOrEmpty(_message))
                    _messageView.Visibility = ViewStates.Gone;
                else
                    _messageView.Text = _message;
            }
            else
                view.SetBackgroundColor(Color.Transparent);

            _dialog = new Dialog(_context, Resource.Style.ProgressDialog_Vertical);
            // Not cancelable, so the back key cannot close it; only Visible = false or the timeout
            // dismisses it.
            _dialog.SetCancelable(false);
            _dialog.SetContentView(view);
        }

        protected void Show()
        {
            if (_dialog == null)
                OnCreate();

            // Skips an already showing dialog, so the dialog is not shown twice and the timer is
            // not restarted.
            if (!_dialog.IsShowing)
            {
                _dialog.Show();
                _dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                if (_autoClose)
                    Timer.Start();
            }
        }

        protected void Dismiss()
        {
            if (_dialog != null && _dialog.IsShowing)
            {
                _dialog.Dismiss();

                // Clearing the field makes Visible read false and makes the next Show build a new
                // dialog.
                _dialog = null;

                if (_autoClose)
                    Timer.Stop();
            }
        }

        private void TimeOutAction(object sender, ElapsedEventArgs e)
        {
            // Runs when the 60-second timer elapses; afterwards _dialog is null, so Visible reads
            // false.
            Dismiss();
        }
    }
}
