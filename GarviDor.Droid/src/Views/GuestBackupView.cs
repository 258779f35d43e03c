/*
 * Backup settings screen that links the current guest to an external account through Google,
 * Facebook or Microsoft sign-in. Each of these flows ends by calling
 * GuestBackupViewModel.IDCooperation with the provider's token and login type, while a progress
 * dialog bound to IsConnecting is shown. Google sign-in uses a GoogleApiClient connected between
 * OnStart and OnStop and returns through OnActivityResult, where Facebook results are also routed
 * to a callback manager. An IDLinkMessage from the messenger makes the view model show the
 * account-exists dialog.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using GarviDor.Core.Delegate;
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Objects;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using System;
using GarviDor.Core.ViewModels.Messages;
using Xamarin.Facebook;
using MvvmCross;
using Xamarin.Facebook.Login.Widget;
using Xamarin.Facebook.Login;
using Xamarin.Auth;
using GarviDor.Core.Utils;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// SingleTop stops a new launch from stacking a second copy when this screen is already on top,
    /// and the screen is locked to portrait.
    /// </summary>
    [Activity(
        Label = "バックアップ設定",
        Name = "garvidor.droid.views.GuestBackupView",
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleTop)]
    public class GuestBackupView : MvxActionBarActivity
    {
        /// <summary>
        /// プログレスダイアログ
        /// </summary>
        protected CustomProgressDialog ProgressDialog;

        /// <summary>
        /// Google用変数
        /// </summary>
        public GoogleApiClient mGoogleApiClient;
        /// <summary>
        /// Created anew on each Facebook tap, so it is null until the first tap; once it exists,
        /// OnActivityResult forwards every activity result to it.
        /// </summary>
        ICallbackManager callbackManager;

        // http://stackoverflow.com/questions/43472279/connection-to-play-services-service-failed#56928550
        // 以下でRC_SIGN_INがリクエストコード9001を使うことを要する(2020年4月に問題発生したため修正箇所)
        public const int RC_SIGN_IN = 9001;

        /// <summary>
        /// The library login button, clicked from code when the custom Facebook row is tapped.
        /// </summary>
        private LoginButton loginButton;

        protected Button useGmailLogin;         // Gmailログイン
        protected Button uselnIDLogin;          // lnIDログイン
        protected Button useMicrosoftLogin;     // Microsoftログイン
        protected Button useUIDLogin;           // uidログイン
        protected Button useMailLogin;          // メールアドレスログイン
        protected LinearLayout useFacebookLogin; // Facebookログイン

        public GarviDor.Core.ViewModels.GuestBackupViewModel GuestBackupViewModel => ViewModel as GarviDor.Core.ViewModels.GuestBackupViewModel;
        /// <summary>
        /// Resolved when the activity object is constructed, before OnCreate runs.
        /// </summary>
        private IMvxMessenger _messenger = Mvx.Resolve<IMvxMessenger>();
        /// <summary>
        /// Kept for the activity's lifetime because MvvmCross messenger subscriptions stay alive
        /// only while their token is referenced; OnDestroy uses it to unsubscribe.
        /// </summary>
        private MvxSubscriptionToken _iDCooperationToken;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The Google client is built first because OnStart connects it and the Gmail button
            // signs in through it.
            mGoogleApiClient = CookieManagerUtil.CreateGoogleApiClient(this);
            SetContentView(Resource.Layout.GuestBackupView);

            // ツールバーの設定
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.NavigationMode = (int)ActionBarNavigationMode.Standard;
            SupportActionBar.Title = GuestBackupViewModel.Title;

            // プログレスダイアログ
            ProgressDialog = new CustomProgressDialog(this, "", true);
            // Binds the dialog's Visible to IsConnecting, so it appears whenever the view model is
            // linking an account.
            var set = this.CreateBindingSet<GuestBackupView, GuestBackupViewModel>();
            set.Bind<CustomProgressDialog>(ProgressDialog)
                .For(x => x.Visible)
                .To(vm => vm.IsConnecting);
            set.Apply();

            // ツールバーの下にある影を消す
            SupportActionBar.Elevation = 0;
            // Handled on the main thread, where the resulting dialog has to be opened.
            _iDCooperationToken = _messenger.SubscribeOnMainThread<IDLinkMessage>(ShowIDCooperationResult);

            // Buttons are wired before the UID button may be hidden below, so that button still
            // gets its click handler.
            InitButton();

            // uIDの環境変数が未設定の場合
            if (GuestBackupViewModel.ShouldHideUIDButton)
            {
                // uidボタンを非表示にする
                FindViewById<Button>(Resource.Id.UseUIDLogin).Visibility = ViewStates.Gone;

                // Density converts dp to pixels with +0.5 rounding; at density 3.0, 45 dp becomes
                // (int)(135 + 0.5) = 135 px and 20 dp becomes 60 px.
                DisplayMetrics metrics = Resources.DisplayMetrics;
                // microsoftボタンの高さとマージン、テキストのサイズを変更する

                Button microsoftButton = FindViewById<Button>(Resource.Id.UseMicrosoftLogin);
                ViewGroup.MarginLayoutParams microsoftParams = (ViewGroup.MarginLayoutParams)microsoftButton.LayoutParameters;
                microsoftParams.Height = (int)(45 * metrics.Density + 0.5f);
                microsoftParams.RightMargin = (int)(20 * metrics.Density + 0.5f);

                // Text size is given in sp, so it still follows the user's font scale.
                microsoftButton.SetTextSize(ComplexUnitType.Sp, 16);
                microsoftButton.RequestLayout();

                // mailボタンにマージンを追加
                Button mailButton = FindViewById<Button>(Resource.Id.UseMailLogin);
                ViewGroup.MarginLayoutParams mailParams = (ViewGroup.MarginLayoutParams)mailButton.LayoutParameters;
                mailParams.TopMargin = (int)(20 * metrics.Density + 0.5f);
            }

            // ビューを開いた時、GAに送信をする場合
            if (GuestBackupViewModel.IsSendGA)
            {
                GAManager.SendEvent("設定", "タップ", "バックアップ設定", null);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // GA計測
            GAManager.SendScreen(GuestBackupViewModel.Title);

            // Connects only when not already connected; OnStop disconnects unconditionally, so
            // each start-stop cycle opens and closes one connection.
            if (!mGoogleApiClient.IsConnected)
            {
                mGoogleApiClient.Connect();
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            mGoogleApiClient.Disconnect();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The token exists only if OnCreate got far enough to subscribe.
            if (_iDCooperationToken != null)
            {
                Mvx.Resolve<IMvxMessenger>().Unsubscribe<IDLinkMessage>(_iDCooperationToken);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // ツールバーの戻るボタンが押された場合
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }

            // ツールバー右側のメニューボタンが押された場合
            if (item.ItemId == Resource.Id.MainMenu)
            {
                ShowMenuView();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// 戻るボタン押下
        /// </summary>
        /// <param name="keyCode"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Only the first Back event, with RepeatCount 0, finishes the activity; repeats from a
            // held key and all other keys are reported as not handled.
            if (keyCode == Keycode.Back)
            {
                if (e.RepeatCount == 0)
                {
                    // バックキー処理
                    Finish();
                    return true;
                }
            }
            return false;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The inflated menu supplies the MainMenu item handled in OnOptionsItemSelected.
            this.MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// 各ボタンの定義
        /// </summary>
        protected void InitButton()
        {
            useGmailLogin = FindViewById<Button>(Resource.Id.UseGmailLogin);
            // After the sign-out, SignIn starts the Google sign-in activity, whose result comes
            // back to OnActivityResult under RC_SIGN_IN and is passed to HandleSignInResult.
            useGmailLogin.Click += (a, b) =>
            {
                GAManager.SendEvent(GuestBackupViewModel.Title, "タップ", "Gmail", null);

                // Googleのフレームワークが使用できる場合
                if (GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this) == ConnectionResult.Success)
                {
                    // 連携済みの場合のため一度Cookieを削除してサインアウトする
                    CookieManagerUtil.RemoveCookies(this);
                    CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);
                    SignIn();
                }
                else
                {
                    Toast.MakeText(this, "お使いの端末はGoogleのフレームワークをサポートしておりません。他の登録方法を選択してください。", ToastLength.Short).Show();
                }

            };

            loginButton = (LoginButton)FindViewById(Resource.Id.facebook_login_button);
            useFacebookLogin = FindViewById<LinearLayout>(Resource.Id.UseFacebookLogin);
            useFacebookLogin.Click += (a, b) =>
            {
                // A new callback manager per tap; logging out first clears any earlier Facebook
                // session, so PerformClick starts a fresh login instead of reusing it.
                callbackManager = CallbackManagerFactory.Create();
                GAManager.SendEvent(GuestBackupViewModel.Title, "タップ", "Facebook", null);
                LoginManager.Instance.LogOut();

                loginButton.PerformClick();

                // Only a success handler is set; cancel and error results are ignored because
                // FacebookCallback skips null handlers.
                FacebookCallback<LoginResult> callback = new FacebookCallback<LoginResult>
                {
                    HandleSuccess = async loginResult =>
                    {
                        IDCooperationRequest param = new IDCooperationRequest
                        {
                            Token = loginResult.AccessToken.Token,
                        };
                        await GuestBackupViewModel.IDCooperation(param, LoginTypeEnum.Facebook);
                    }
                };
                LoginManager.Instance.RegisterCallback(callbackManager, callback);
            };

            useMicrosoftLogin = FindViewById<Button>(Resource.Id.UseMicrosoftLogin);
            useMicrosoftLogin.Click += (a, b) =>
            {
                GAManager.SendEvent(GuestBackupViewModel.Title, "タップ", "Microsoft", null);
                // Cancel does nothing; on success only the access token is sent and the secret
                // goes unused. The returned UI intent is started as a normal activity, not for a
                // result.
                var auth2 = new AuthService(() =>
                {
                    // キャンセル時の処理
                },
                async (accessToken, secret) =>
                {
                    // 認証成功時の処理
                    IDCooperationRequest param = new IDCooperationRequest
                    {
                        Token = accessToken,
                    };
                    await GuestBackupViewModel.IDCooperation(param, LoginTypeEnum.Microsoft);

                }).Auth2(new MicrosoftAuthObject());
                StartActivity(auth2.GetUI(this));
            };

            useUIDLogin = FindViewById<Button>(Resource.Id.UseUIDLogin);
            useUIDLogin.Click += (a, b) =>
            {
                GAManager.SendEvent(GuestBackupViewModel.Title, "タップ", "uID", null);
            };

            uselnIDLogin = FindViewById<Button>(Resource.Id.UselnIDLogin);
            uselnIDLogin.Click += (a, b) =>
            {
                GAManager.SendEvent(GuestBackupViewModel.Title, "タップ", "ルナルナID", null);
            };

            useMailLogin = FindViewById<Button>(Resource.Id.UseMailLogin);
            useMailLogin.Click += (a, b) =>
            {
                GAManager.SendEvent(GuestBackupViewModel.Title, "タップ", "メールアドレス", null);
            };
        }

        /// <summary>
        /// onConnectでの処理
        /// </summary>
        public void OnResult(Java.Lang.Object result)
        {
            // The cast throws InvalidCastException if the result is not a GoogleSignInResult.
            HandleSignInResult((GoogleSignInResult)result);
        }

        /// <summary>
        /// アクティビティ結果
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="resultCode"></param>
        /// <param name="data"></param>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (callbackManager != null)
            {
                callbackManager.OnActivityResult(requestCode, (int)resultCode, data);
            }

            base.OnActivityResult(requestCode, resultCode, data);

            // Google連携する場合
            if (requestCode == RC_SIGN_IN)
            {
                // 結果を取得
                var authResult = Auth.GoogleSignInApi.GetSignInResultFromIntent(data);
                // 結果を処理
                HandleSignInResult(authResult);

            }
        }

        /// <summary>
        /// A failed sign-in is dropped without any message; on success the account's ID token is
        /// sent for linking. As async void, it finishes after OnActivityResult has already
        /// returned.
        /// </summary>
        private async void HandleSignInResult(GoogleSignInResult result)
        {
            if (result.IsSuccess)
            {
                string idToken = result.SignInAccount.IdToken;

                IDCooperationRequest param = new IDCooperationRequest();
                param.Token = idToken;
                await GuestBackupViewModel.IDCooperation(param, LoginTypeEnum.Google);
            }
        }

        /// <summary>
        /// サインインリクエスト
        /// </summary>
        public void SignIn()
        {
            // Builds the intent from the same client connected in OnStart; RC_SIGN_IN lets
            // OnActivityResult recognise the reply.
            var signInIntent = Auth.GoogleSignInApi.GetSignInIntent(mGoogleApiClient);
            StartActivityForResult(signInIntent, RC_SIGN_IN);
        }

        /// <summary>
        /// IDが他のアカウントに既に存在するか
        /// </summary>
        /// <param name="message"></param>
        void ShowIDCooperationResult(IDLinkMessage message)
        {
            GuestBackupViewModel.ShowAccountExistDialog();
        }

        /// <summary>
        /// Facebookコールバックハンドラ
        /// </summary>
        private class FacebookCallback<TResult> : Java.Lang.Object, IFacebookCallback where TResult : Java.Lang.Object
        {
            public Action HandleCancel { get; set; }
            public Action<FacebookException> HandleError { get; set; }
            public Action<TResult> HandleSuccess { get; set; }

            public void OnCancel()
            {
                var c = HandleCancel;
                if (c != null)
                    c();
            }

            public void OnError(FacebookException error)
            {
                var c = HandleError;
                if (c != null)
                    c(error);
            }

            public void OnSuccess(Java.Lang.Object result)
            {
                var c = HandleSuccess;
                if (c != null)
                    c(result.JavaCast<TResult>());
            }
        }
    }
}
