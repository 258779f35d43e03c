/*
 * Reports initialization and general errors to the user as long toasts through the context given
 * at construction; both handlers behave identically, and Activity resolves the current top
 * activity from the MvvmCross container on each access.
 */
using Android.Content;
using GarviDor.Core.Error;
using MvvmCross;
using MvvmCross.Platforms.Android;
using Android.Widget;
using Android.App;

namespace GarviDor.Droid.Error
{
    public class ErrorHandler : IErrorHandler
    {
        private readonly Context _context;

        public ErrorHandler(Context context)
        {
            _context = context;
        }

        protected Activity Activity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        public void HandleInitializeError(string message)
        {
            Toast.MakeText(_context, message, ToastLength.Long).Show();
        }

        public void HandleGeneralError(string message)
        {
            Toast.MakeText(_context, message, ToastLength.Long).Show();
        }
    }
}
