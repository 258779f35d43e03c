/*
 * Base for view models that need notifications, secret data, error reporting, guarded storage
 * calls, login-state checks and navigation. The three services come from the Mvx container when
 * the object is built. Storage work is passed in as a delegate, so failures turn into a bool or a
 * ReadResult instead of an exception.
 */
using System;
using Acr.Settings;
using GarviDor.Core.Error;
using GarviDor.Core.Utils;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace GarviDor.Core.ViewModels
{
    public abstract class BaseViewModel : MvxViewModel
    {
        private IErrorHandler _errorHandler;
        protected readonly INotificationUtil _notificationUtil;
        protected readonly ISecretDataUtil _secretDataUtil;

        protected BaseViewModel()
        {
            _notificationUtil = Mvx.Resolve<INotificationUtil>();
            _secretDataUtil = Mvx.Resolve<ISecretDataUtil>();
            _errorHandler = Mvx.Resolve<IErrorHandler>();
        }

        public bool IsLoggedIn => GetLoginStatus();

        /// <summary>
        /// Any exception from the action is caught, not rethrown. A Japanese message goes to the
        /// error handler when one was resolved, and the method returns false.
        /// </summary>
        protected bool TryWriteDB(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception)
            {
                if(_errorHandler!=null)
                {
                    _errorHandler.HandleGeneralError("保存に失敗しました。大変恐れ入りますが、もう一度やり直してください。");
                }
                return false;
            }
        }

        /// <summary>
        /// Runs the action on the calling thread. On an exception it returns false without calling
        /// the error handler, so the caller must decide what to show.
        /// </summary>
        protected bool TryWriteDBAsync(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// On failure, Value stays default(T) (null or 0) and Success is false, so callers must
        /// check Success first.
        /// </summary>
        protected ReadResult<T> TryReadDB<T>(Func<T> func)
        {
            ReadResult<T> result = new ReadResult<T>();

            try
            {
                result.Value = func();
                result.Success = true;
            }
            catch (Exception)
            {
                if (_errorHandler != null)
                {
                    _errorHandler.HandleGeneralError("データの取得に失敗しました。アプリを再起動してください。");
                }
                result.Success = false;
            }
            return result;
        }

        public void GoToLoginView()
        {
            Mvx.Resolve<IMvxNavigationService>().Navigate<LoginConfirmViewModel>();
        }

        public void GoToMainView()
        {
            Mvx.Resolve<IMvxNavigationService>().Navigate<MainViewModel>();
        }

        /// <summary>
        /// Both stored values must agree. With "True" stored and user ID "u1", it returns true.
        /// With "False", or with no user ID, it returns false. The default "False" counts as not
        /// logged in.
        /// </summary>
        protected bool GetLoginStatus()
        {
            return Convert.ToBoolean(Settings.Local.Get<string>("SettingServiceKey_DataSyncSucceed", false.ToString())) && Settings.Local.Get<string>("SettingServiceKey_UserID", null) != null;
        }

        protected class ReadResult<T>
        {
            public bool Success { get; set; }
            public T Value { get; set; }
        }
    }
}
