/*
 * Presents the login screen's sign-in options and passes each provider's token to the view model.
 * LoginCommonView wires the buttons in InitButton, and each provider returns its result by its own
 * route. Google sign-in starts an activity for a result that comes back through OnActivityResult,
 * and Facebook reports through a callback manager fed from that same method. Twitter and Microsoft
 * use AuthService authenticators whose UI is started as an activity. Each success builds a
 * LoginRequest and awaits OpenIDLogin with the matching LoginTypeEnum. LoginConfirmView sets the
 * layout and the progress binding before calling InitButton. OnResume narrows the options for
 * returning users, and OnStart and OnStop manage the Google client that InitButton creates.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Acr.Settings;
using GarviDor.Core.Http;
using GarviDor.Core.Enums;
using GarviDor.Core.ViewModels;
using GarviDor.Core.Objects;
using GarviDor.Core.Delegate;
using GarviDor.Core.Utils;
using GarviDor.Droid.Utils;
using MvvmCross.Binding.BindingContext;
using Xamarin.Auth;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Xamarin.Facebook.Login.Widget;

namespace GarviDor.Droid.Views
{
    public class LoginCommonView: MvxActionBarActivity
    {
		/// <summary>
		/// Created in InitButton and connected and disconnected by the subclass's OnStart and
		/// OnStop, so InitButton must run before OnStart.
		/// </summary>
		public GoogleApiClient mGoogleApiClient;

		/// <summary>
		/// Request code that SignIn passes to StartActivityForResult; OnActivityResult compares
		/// against it to pick out the Google sign-in result.
		/// </summary>
		public const int RC_SIGN_IN = 9001;

		protected Button gmail,
		                 uid,
						 microsoft,
						 lgLoginButton,
		                 lnlnId,
		                 mailAddress;

		protected LinearLayout facebook,
							   twitter;

		protected TextView loginFAQUrl,
						   skipPage;

		/// <summary>
		/// Receives Facebook login results, because OnActivityResult forwards every activity result
		/// to it, which lets the callback registered in InitButton fire.
		/// </summary>
		ICallbackManager callbackManager;

        /// <summary>
        /// Null when the bound view model is not a LoginCommonViewModel, since the cast uses `as`.
        /// </summary>
        public LoginCommonViewModel LoginCommonViewModel => ViewModel as LoginCommonViewModel;
       
		/// <summary>
		/// Looks up views by id in the current content view, so SetContentView must already have
		/// run; every analytics event here uses LoginCommonViewModel.Title as its category.
		/// </summary>
		protected void InitButton()
		{
			mGoogleApiClient = CookieManagerUtil.CreateGoogleApiClient(this);

			//google認証
			gmail = FindViewById<Button>(Resource.Id.loginNewAccountViewGmailLoginButton);
			gmail.Click += (sender, e) =>
			{
				GAManager.SendEvent(LoginCommonViewModel.Title, GAEventAction.Tap, "Google");
				// When Play services are unavailable, a toast is shown instead of starting
				// sign-in.
				if (GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this) == ConnectionResult.Success)
				{
					// Cookies and the previous Google session are cleared before SignIn starts the
					// sign-in activity.
					CookieManagerUtil.RemoveCookies(this);
					CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);
					SignIn();
				}
				else {
					Toast.MakeText(this, Resource.String.FailedToAuthenticateOnThisDevice, ToastLength.Short).Show();
				}

			};

			//facebook認証
			facebook = FindViewById<LinearLayout>(Resource.Id.loginNewAccountViewFacebookLoginLinearLayout);
            LoginButton loginButton = (LoginButton)FindViewById(Resource.Id.facebook_login_button);
			callbackManager = CallbackManagerFactory.Create();
			facebook.Click += (sender, e) =>
			{
				GAManager.SendEvent(LoginCommonViewModel.Title, GAEventAction.Tap, "Facebook");
				// ログアウトしてからログイン画面の表示
				LoginManager.Instance.LogOut();
				loginButton.PerformClick();
			};

			var callback = new FacebookCallback<LoginResult>()
			{
				HandleSuccess = loginResult =>
				{
                    // The Facebook access token string becomes the request Token; no TokenSecret
                    // is set here.
                    var request = new LoginRequest
					{
						Token = loginResult.AccessToken.Token
					};
                    RunOnUiThread(async () =>
					{
						await LoginCommonViewModel.OpenIDLogin(request, (int)LoginTypeEnum.Facebook);
					});
				}
			};

			LoginManager.Instance.RegisterCallback(callbackManager, callback);            

			//twitter認証
			twitter = FindViewById<LinearLayout>(Resource.Id.loginNewAccountViewTwitterLoginLinearLayout);
			twitter.Click += (sender, e) =>
			{
				GAManager.SendEvent(LoginCommonViewModel.Title, GAEventAction.Tap, "Twitter");

				// IsConnecting is bound to the progress dialog in LoginConfirmView, so this shows
				// it; the first callback given to AuthService sets it back to false.
				LoginCommonViewModel.IsConnecting = true;

				// AuthService takes a callback that resets IsConnecting and a callback that
				// receives the access token and secret; Auth1 with TweetAuthObject yields the
				// OAuth1 authenticator whose UI intent is started below.
				OAuth1Authenticator auth = new AuthService(() => { LoginCommonViewModel.IsConnecting = false; },
				async (accessToken, secret) =>
				{
					var request = new LoginRequest()
					{
						Token = accessToken,
						TokenSecret = secret,
					};
					await LoginCommonViewModel.OpenIDLogin(request, (int)LoginTypeEnum.Twitter);
				}).Auth1(new TweetAuthObject());
				StartActivity(auth.GetUI(this));
			};

			//uid
			uid = FindViewById<Button>(Resource.Id.loginNewAccountViewUidLoginButton);
			uid.Click += (sender, e) =>
			{
				GAManager.SendEvent(LoginCommonViewModel.Title, GAEventAction.Tap, "uID");
			};

			//ルナルナid
			lnlnId = FindViewById<Button>(Resource.Id.loginNewAccountViewLnLnIDLoginButton);
			lnlnId.Click += (sender, e) =>
				{
					GAManager.SendEvent(LoginCommonViewModel.Title, GAEventAction.Tap, "ルナルナID");
				};

			//メールアドレス
			mailAddress = FindViewById<Button>(Resource.Id.loginNewAccountViewMailAddrLoginButton);
			mailAddress.Click += (sender, e) => 
			{
				if(LoginCommonViewModel.Title == "バックアップ設定")GAManager.SendEvent(LoginCommonViewModel.Title, GAEventAction.Tap, "メールアドレス");
				else GAManager.SendEvent(LoginCommonViewModel.Title, GAEventAction.Tap, "メールアドレスでログイン ");
			};

			//microsoft認証
			microsoft = FindViewById<Button>(Resource.Id.loginNewAccountViewMicrosoftLoginButton);
			microsoft.Click += (sender, e) =>
			{
				GAManager.SendEvent(LoginCommonViewModel.Title, GAEventAction.Tap, "Microsoft");

				LoginCommonViewModel.IsConnecting = true;

				// Same flow as Twitter, but Auth2 with MicrosoftAuthObject yields an OAuth2
				// authenticator, and the secret is still passed as TokenSecret.
				OAuth2Authenticator auth = new AuthService(() => { LoginCommonViewModel.IsConnecting = false; },
				async (accessToken, secret) =>
				{
					var request = new LoginRequest()
					{
						Token = accessToken,
						TokenSecret = secret,
					};
					await LoginCommonViewModel.OpenIDLogin(request, (int)LoginTypeEnum.Microsoft);
				}).Auth2(new MicrosoftAuthObject());
				StartActivity(auth.GetUI(this));
			};

			//LG
			lgLoginButton = FindViewById<Button>(Resource.Id.loginNewAccountViewLGLoginButton);
			lgLoginButton.Click += (sender, e) => 
			{
				// Lollipop and later get the custom dialog style; older versions get the AppCompat
				// alert theme.
				AlertDialog.Builder dialog = new AlertDialog.Builder(this,Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop ? Resource.Style.AlertDialogCustom : Resource.Style.Theme_AppCompat_Dialog_Alert);
				// The items are the LGItemList keys in enumeration order; OnClick rebuilds the
				// same key array to map the tapped index back to a key.
				var itemList = LoginCommonViewModel.LGItemList.Keys.ToArray();
				dialog.SetItems(itemList, OnClick);
				dialog.Show();
			};

			loginFAQUrl = FindViewById<TextView>(Resource.Id.LoginFAQTextView);
			skipPage = FindViewById<TextView>(Resource.Id.SkipPage);
		}

        /// <summary>
        /// Casts the result to GoogleSignInResult and hands it to the same handler as the
        /// OnActivityResult path; a result of another type makes the cast throw.
        /// </summary>
        public void OnResult(Java.Lang.Object result)
        {
            handleSignInResult((GoogleSignInResult)result);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			// Forwarded before the request code check so Facebook results reach callbackManager
			// whatever their code.
			callbackManager.OnActivityResult(requestCode, (int)resultCode, data);
			base.OnActivityResult(requestCode, resultCode, data);

			if (requestCode == RC_SIGN_IN)
			{
				GoogleSignInResult result = Auth.GoogleSignInApi.GetSignInResultFromIntent(data);
				handleSignInResult(result);
			}
		}

		public void SignIn()
		{
			Intent signInIntent = Auth.GoogleSignInApi.GetSignInIntent(mGoogleApiClient);
			StartActivityForResult(signInIntent, RC_SIGN_IN);
		}

		/// <summary>
		/// Only successful results lead to a login; a failed or cancelled sign-in returns without
		/// action. The Google ID token is sent as Token with an empty TokenSecret.
		/// </summary>
		private async void handleSignInResult(GoogleSignInResult result)
		{
			if (result.IsSuccess)
			{
				var idToken = result.SignInAccount.IdToken;

				var request = new LoginRequest()
				{
					Token = idToken,
					TokenSecret = "",
				};
				await LoginCommonViewModel.OpenIDLogin(request, (int)LoginTypeEnum.Google);
			}
		}

		/// <summary>
		/// args.Which is the tapped row index; for example, with keys [A, B], tapping the second
		/// row gives 1, so B is passed to ChooseLGCommand and named in the analytics label.
		/// </summary>
		void OnClick(object obj, DialogClickEventArgs args)
		{
			var LGNameKey = LoginCommonViewModel.LGItemList.Keys.ToArray();
			var selectedCaption = LGNameKey[args.Which];
			LoginCommonViewModel.ChooseLGCommand.Execute(selectedCaption);
			GAManager.SendEvent(LoginCommonViewModel.Title, "タップ", selectedCaption + "のIDでログイン ");
		}
    }

    /// <summary>
    /// SingleTask keeps at most one instance in its task, and the screen is locked to portrait.
    /// </summary>
    [Activity(Name = "garvidor.droid.views.LoginConfirmView",
              Theme = "@style/SplashTheme",
              LaunchMode = LaunchMode.SingleTask,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginConfirmView: LoginCommonView
	{
		/// <summary>
		/// lnlnID, telbedexID and mailAddr look up the same ids as the base class's lnlnId,
		/// lgLoginButton and mailAddress, so each pair refers to the same view.
		/// </summary>
		Button lnlnID,
			   telbedexID,
			   mailAddr,
			   openLoginNewAccount,
			   openLoginHasAccount,
			   openMultiLanguage;

        protected CustomProgressDialog ProgressDialog;

		TextView foreignLanguageText;

		LinearLayout foreignAndFAQLinearLayout;

		View dividerView;

        public LoginConfirmViewModel LoginConfirmViewModel => ViewModel as LoginConfirmViewModel;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.LoginConfirmView);

			// Resets the stored LoginType to an empty string every time the activity is created.
			Settings.Local.Set<string>("LoginType", string.Empty);

            ProgressDialog = new CustomProgressDialog(this, "", true, false);

			var bindSet = this.CreateBindingSet<LoginConfirmView, LoginConfirmViewModel>();

			// The IsConnecting toggles in the base class show and hide this dialog through the
			// binding.
			bindSet.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);

			bindSet.Apply();

			// Must follow SetContentView, because InitButton finds its views in this layout.
			InitButton();

			openLoginNewAccount = FindViewById<Button>(Resource.Id.OpenLoginNewAccount);
			openLoginHasAccount = FindViewById<Button>(Resource.Id.OpenLoginHasAccount);
			lnlnID = FindViewById<Button>(Resource.Id.loginNewAccountViewLnLnIDLoginButton);
			telbedexID = FindViewById<Button>(Resource.Id.loginNewAccountViewLGLoginButton);
			mailAddr = FindViewById<Button>(Resource.Id.loginNewAccountViewMailAddrLoginButton);
			openMultiLanguage = FindViewById<Button>(Resource.Id.OpenMultiLanguage);
			foreignLanguageText = FindViewById<TextView>(Resource.Id.LoginConfirmViewOpenMultiLanguageTextView);
			dividerView = FindViewById<View>(Resource.Id.LoginConfirmViewDividerView);
			foreignAndFAQLinearLayout = FindViewById<LinearLayout>(Resource.Id.LoginConfirmViewForeignAndFAQLinearLayout);

			//FAQボタンの表示
			if (SettingsManager.Settings.ShowLoginFAQ)
			{
				// When ShowLoginFAQ is on, the foreign-language text is hidden and the divider and
				// FAQ row are shown; when it is off, the reverse happens.
				foreignLanguageText.Visibility = ViewStates.Gone;
				dividerView.Visibility = ViewStates.Visible;
				foreignAndFAQLinearLayout.Visibility = ViewStates.Visible;
			}
			else
			{
				foreignLanguageText.Visibility = ViewStates.Visible;
				dividerView.Visibility = ViewStates.Gone;
				foreignAndFAQLinearLayout.Visibility = ViewStates.Gone;
			}

			//初めてアプリを使用する人
			openLoginNewAccount.Click += (a, b) => 
			{
				GAManager.SendEvent("未ログインTOP", "タップ", "はじめてご利用の方");
			};

			//アカウントを持ってる人
            openLoginHasAccount.Click += (a,b) => 
			{
				GAManager.SendEvent("未ログインTOP", "タップ", "アカウントをお持ちの方");
			};

			//Use in foreign languagge
			foreignLanguageText.Click += (a, b) => 
			{
				LoginConfirmViewModel.OpenMultiLanguageCommand.Execute(null);
				GAManager.SendEvent("未ログインTOP", "タップ", "Use in foreign language");
			};

			//Use in foreign languagge
			openMultiLanguage.Click += (a, b) =>
			{
				GAManager.SendEvent("未ログインTOP", "タップ", "Use in foreign language");
			};

			// loginFAQUrl was assigned by InitButton above. Depending on OpenFAQByBrowser, the tap
			// either opens a fixed page in the browser or navigates to the in-app FAQ view.
			loginFAQUrl.Click += (a, b) => 
			{
				if (SettingsManager.Settings.OpenFAQByBrowser)
					OpenWebBrowser("http://faq.example/category/show/2574?site_domain=faq002");
				else
					LoginConfirmViewModel.GoToFAQView();

                GAManager.SendEvent("未ログインTOP", "タップ", "お困りの方はこちら");
			};
            
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Both stored flags are cleared on every resume, not only on first creation.
			Settings.Local.Set<bool>("IsFromNewAccountKey", false);
			Settings.Local.Set<bool>("IsShowUserGenreKey", false);
            // A null or empty OldLoginType marks a new user, and every option stays as laid out.
            LoginConfirmViewModel.IsNewUser = string.IsNullOrEmpty(LoginConfirmViewModel.OldLoginType);
			LoginConfirmViewModel.Title = "ログイン";
			// For a returning user, all eight provider controls are hidden and only the one
			// matching OldLoginType is shown again. For example, "Twitter" leaves only the twitter
			// row visible; an unmatched value leaves all of them hidden.
			if (!LoginConfirmViewModel.IsNewUser)
			{
				//隠す
                microsoft.Visibility = ViewStates.Gone;
				gmail.Visibility = ViewStates.Gone;
				facebook.Visibility = ViewStates.Gone;
				uid.Visibility = ViewStates.Gone;
				twitter.Visibility = ViewStates.Gone;
				mailAddr.Visibility = ViewStates.Gone;
				lnlnID.Visibility = ViewStates.Gone;
				telbedexID.Visibility = ViewStates.Gone;

				//表示
				switch (LoginConfirmViewModel.OldLoginType)
				{
                    case "Microsoft":
                        microsoft.Visibility = ViewStates.Visible;
                        break;
					case "Google":
						gmail.Visibility = ViewStates.Visible;
						break;
					case "Facebook":
						facebook.Visibility = ViewStates.Visible;
						break;
					case "uID":
						uid.Visibility = ViewStates.Visible;
						break;
					case "Twitter":
						twitter.Visibility = ViewStates.Visible;
						break;
					case "OriginalId":
						mailAddr.Visibility = ViewStates.Visible;
						break;
					case "LNLNId":
						lnlnID.Visibility = ViewStates.Visible;
						break;
					case "TelbedexId":
						telbedexID.Visibility = ViewStates.Visible;
						break;
					default: break;
				}
			}
		}

        protected override void OnStart()
        {
            base.OnStart();
            GAManager.SendStartScreen(this);
            // Connects only when not already connected; OnStop disconnects unconditionally, so
            // each start reconnects.
            if (!mGoogleApiClient.IsConnected)
            {
                mGoogleApiClient.Connect();
            }
        }

		protected override void OnStop()
		{
			base.OnStop();
			GAManager.SendFinishScreen(this);
			mGoogleApiClient.Disconnect();
		}

        /// <summary>
        /// Base is not called, so pressing back does nothing on this screen.
        /// </summary>
        public override void OnBackPressed()
        {
            //戻れないように
        }

        /// <summary>
        /// Adds nothing beyond the base teardown.
        /// </summary>
        protected override void OnDestroy()
		{
			base.OnDestroy();
		}
	}
}
