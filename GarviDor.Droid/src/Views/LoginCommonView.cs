/*
 * Base login activity that connects social sign-in buttons to the view model. Each handler logs an
 * analytics tap, obtains a provider token and passes it to OpenIDLogin with the matching
 * LoginDestination. Google and Facebook results come back through OnActivityResult. Twitter and
 * Microsoft results arrive through AuthService callbacks. LG sign-in goes through a chooser dialog
 * handled by OnClick. InitButton must run after the layout is set, because it looks up the views
 * and creates the Google client and callbackManager that later callbacks use.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarviDor.Core.Delegate;
using GarviDor.Core.Objects;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using Microsoft.AppCenter.Crashes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;
using Xamarin.Auth;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Xamarin.Facebook.Login.Widget;

namespace GarviDor.Droid.Views
{
    public class LoginCommonView : MvxActionBarActivity
    {
        /// <summary>
        /// Created in InitButton and used both to sign out before a new Google login and to build
        /// the sign-in intent.
        /// </summary>
        public GoogleApiClient mGoogleApiClient;
        /// <summary>
        /// Request code that tags the Google sign-in activity, so OnActivityResult can tell its
        /// result apart from others.
        /// </summary>
        public const int RC_SIGN_IN = 9001;

        /// <summary>
        /// Null when the bound ViewModel is not a LoginCommonViewModel, so every handler assumes
        /// the binding has already happened.
        /// </summary>
        public LoginCommonViewModel LoginCommonViewModel => ViewModel as LoginCommonViewModel;

        protected Button gmail;
        protected Button uid;
        protected Button microsoft;
        protected Button lgLoginButton;
        protected Button lnlnId;
        protected Button mailAddress;
        protected LinearLayout facebook;
        protected LinearLayout twitter;
        protected TextView loginFAQUrl;
        protected TextView skipPage;

        /// <summary>
        /// Set in InitButton and read in OnActivityResult, so an activity result that arrives
        /// before InitButton runs would dereference null.
        /// </summary>
        private ICallbackManager callbackManager;

        protected void InitButton()
        {
            mGoogleApiClient = CookieManagerUtil.CreateGoogleApiClient(this);

            gmail = FindViewById<Button>(Resource.Id.loginNewAccountViewGmailLoginButton);
            gmail.Click += (a, b) =>
            {
                GAManager.SendEvent(LoginCommonViewModel.Title, "タップ", "Google", null);
                // Only when Play services report Success does it clear cookies and sign out, so
                // the account picker starts fresh. Otherwise the user gets a toast asking them to
                // choose another method.
                if (GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this) ==
                    ConnectionResult.Success)
                {
                    CookieManagerUtil.RemoveCookies(this);
                    CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);
                    SignIn();
                }
                else
                {
                    Toast.MakeText(this, "お使いの端末はGoogleのフレームワークをサポートしておりません。他の登録方法を選択してください。", ToastLength.Short).Show();
                }
            };

            facebook = FindViewById<LinearLayout>(Resource.Id.loginNewAccountViewFacebookLoginLinearLayout);
            // The Facebook SDK LoginButton is triggered programmatically from the custom
            // LinearLayout instead of being tapped directly.
            LoginButton facebookButton = (LoginButton) FindViewById(Resource.Id.facebook_login_button);
            callbackManager = CallbackManagerFactory.Create();
            
            facebook.Click += (a, b) =>
            {
                GAManager.SendEvent(LoginCommonViewModel.Title, "タップ", "Facebook", null);
                // Logging out first drops any current Facebook session, so PerformClick starts a
                // new login instead of reusing the old one.
                LoginManager.Instance.LogOut();
                facebookButton.PerformClick();
            };
            // Only a success handler is set, and its result reaches this callback only because
            // OnActivityResult forwards results to callbackManager.
            var callback = new FacebookCallback<LoginResult>
            {
                HandleSuccess = loginResult =>
                { 

                    var token = loginResult.AccessToken.Token;
                    var request = new Core.Http.LoginRequest()
                    {
                        Token = token
                    };
                    // The view model call is moved onto the UI thread, because OpenIDLogin may
                    // update bound UI state.
                    RunOnUiThread( async () =>
                    {
                        await LoginCommonViewModel.OpenIDLogin(request, (int) LoginDestination.Facebook, false);
                    });
                }
            };
            LoginManager.Instance.RegisterCallback(callbackManager, callback);

            twitter = FindViewById<LinearLayout>(Resource.Id.loginNewAccountViewTwitterLoginLinearLayout);
            twitter.Click += (sender, e) =>
            {
                GAManager.SendEvent(LoginCommonViewModel.Title, "タップ", "Twitter", null);
                // IsConnecting stays true until the first AuthService callback sets it back to
                // false.
                LoginCommonViewModel.IsConnecting = true;
                var authenticator = new AuthService(() => { LoginCommonViewModel.IsConnecting = false; },
                    async (accessToken, secret) =>
                    {
                        var openidRequest = new Core.Http.LoginRequest();
                        openidRequest.Token = accessToken;
                        openidRequest.TokenSecret = secret;

                        await LoginCommonViewModel.OpenIDLogin(openidRequest, (int) LoginDestination.Twitter, false);
                    }).Auth1(new TweetAuthObject());
                // GetUI returns the intent for the provider's authentication screen, which is
                // shown as a separate activity.
                StartActivity(authenticator.GetUI(this));
            };

            uid = FindViewById<Button>(Resource.Id.loginNewAccountViewUidLoginButton);
            uid.Click += (a, b) =>
            {
                GAManager.SendEvent(LoginCommonViewModel.Title, "タップ", "uID", null);

                // NOTE: 今は遷移先ないから押しても何もおきないようにしておく
            };
            
            lnlnId = FindViewById<Button>(Resource.Id.loginNewAccountViewLnLnIDLoginButton);
            lnlnId.Click += (a, b) =>
            {
                GAManager.SendEvent(LoginCommonViewModel.Title, "タップ", "ルナルナID", null);

                // NOTE: 今は遷移先ないから押しても何もおきないようにしておく
            };
            
            mailAddress = FindViewById<Button>(Resource.Id.loginNewAccountViewMailAddrLoginButton);
            mailAddress.Click += (a, b) =>
            {
                // The analytics label depends on the screen title, so this view is shared by the
                // backup settings screen and the login screen. The click only logs the event.
                if (LoginCommonViewModel.Title == "バックアップ設定")
                {
                    GAManager.SendEvent(LoginCommonViewModel.Title, "タップ", "メールアドレス", null);
                }
                else
                {
                    GAManager.SendEvent(LoginCommonViewModel.Title, "タップ", "メールアドレスでログイン ", null);
                }
            };
            
            microsoft = FindViewById<Button>(Resource.Id.loginNewAccountViewMicrosoftLoginButton);
            microsoft.Click += (sender, e) =>
            {
                GAManager.SendEvent(LoginCommonViewModel.Title, "タップ", "Microsoft", null);
                LoginCommonViewModel.IsConnecting = true;
                var authenticator = new AuthService(() => 
                {
                    LoginCommonViewModel.IsConnecting = false;
                },
                    async (accessToken, secret) =>
                    {
                        var openidRequest = new Core.Http.LoginRequest();
                        openidRequest.Token = accessToken;
                        openidRequest.TokenSecret = secret;

                        await LoginCommonViewModel.OpenIDLogin(openidRequest, (int) LoginDestination.Microsoft, false);
                    }).Auth2(new MicrosoftAuthObject());
                StartActivity(authenticator.GetUI(this));
            };

            lgLoginButton = FindViewById<Button>(Resource.Id.loginNewAccountViewLGLoginButton);
            lgLoginButton.Click += (sender, e) =>
            {
                // On Lollipop and later the dialog uses the app's custom style. Older devices fall
                // back to the Holo light theme.
                var lgIDAlert = new Android.App.AlertDialog.Builder(this,
                    Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop
                        ? Resource.Style.AlertDialogCustom
                        : Android.App.AlertDialog.ThemeHoloLight);
                // The dialog lists the keys of LGItemList, and OnClick maps the tapped position
                // back to one of those keys.
                String[] keyList = LoginCommonViewModel.LGItemList.Keys.ToArray();
                lgIDAlert.SetItems(keyList, OnClick);
                lgIDAlert.Show();
                return;
            };

            loginFAQUrl = FindViewById<TextView>(Resource.Id.LoginFAQTextView);
            skipPage = FindViewById<TextView>(Resource.Id.SkipPage);

        }

        /// <summary>
        /// Casts the returned object to a GoogleSignInResult and sends it down the same path as the
        /// activity result.
        /// </summary>
        public void OnResult(Java.Lang.Object result)
        {
            handleSignInResult((GoogleSignInResult) result);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // The Facebook callbackManager receives every result first, whatever the request code,
            // so the Facebook login callback can fire.
            callbackManager.OnActivityResult(requestCode, (int)resultCode, data);
            base.OnActivityResult(requestCode, resultCode, data);
            // The Google result is read from the intent only for RC_SIGN_IN. Other request codes
            // are left to the Facebook manager and the base class.
            if (requestCode == RC_SIGN_IN)
            {
                GoogleSignInResult result = Auth.GoogleSignInApi.GetSignInResultFromIntent(data);
                handleSignInResult(result);
            }
        }

        public void SignIn()
        {
            // Google sign-in runs through the client built in InitButton, and the chosen account
            // comes back to OnActivityResult with RC_SIGN_IN.
            Intent signInIntent = Auth.GoogleSignInApi.GetSignInIntent(mGoogleApiClient);
            StartActivityForResult(signInIntent, RC_SIGN_IN);
        }

        /// <summary>
        /// Failed or cancelled results are ignored. On success only the ID token is sent, because
        /// Google does not supply a token secret.
        /// </summary>
        private async void handleSignInResult(GoogleSignInResult result)
        {
            if (result.IsSuccess)
            {
                var token = result.SignInAccount.IdToken;
                var openidRequest = new Core.Http.LoginRequest();
                openidRequest.Token = token;
                openidRequest.TokenSecret = "";

                await LoginCommonViewModel.OpenIDLogin(openidRequest, (int) LoginDestination.Google, false);
            }
        }
        
        private void OnClick(object obj, DialogClickEventArgs args)
       {
           // The key array is rebuilt here, so it must have the same order as when the dialog was
           // shown. With keys ["A","B"], tapping the second row gives Which = 1 and selects "B".
           String[] keyList = LoginCommonViewModel.LGItemList.Keys.ToArray();
           String lgsso = keyList[args.Which];
           // The chosen key goes to ChooseLGCommand, and the analytics event is then sent with
           // that key in its label.
           LoginCommonViewModel.ChooseLGCommand.Execute(lgsso);
           GAManager.SendEvent(LoginCommonViewModel.Title, "タップ", lgsso + "のIDでログイン ", null);
       }
    }
}
