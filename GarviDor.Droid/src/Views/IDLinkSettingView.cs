/*
 * Shows the account-linking settings screen: a badge for the method the user logged in with, and
 * one button for each other login method showing whether it is linked. IdLinkState lines up seven
 * parallel lists (login types, labels, linked labels, backgrounds) with the on-screen buttons
 * after dropping the current login method, and reads linked methods from the local setting
 * "SaveCooperationListKey". OnCreate must run it before ExpandAndFAQButton, or Cooperation has no
 * buttons to wire. Tapping an unlinked button starts Google, Facebook or Microsoft sign-in here,
 * or hands off to the view model for the other types. Tapping a linked button asks whether to
 * unlink it. A successful link or unlink, each OnResume, and a success IDLinkMessage from the
 * messenger all lead to GetCooperationInfo, which refetches link state and rebuilds the buttons on
 * the UI thread.
 */
using System;
using System.Threading.Tasks;
using Acr.Settings;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using GarviDor.Core.Enums;
using GarviDor.Core.Utils;
using GarviDor.Droid.Utils;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Xamarin.Facebook.Login.Widget;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using GarviDor.Core.ViewModels;
using MvvmCross.Plugin.Messenger;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Core;
using System.Collections.Generic;
using GarviDor.Core.Delegate;
using GarviDor.Core.Objects;
using System.Security.Principal;
using GarviDor.Core.Http;
using Android.Graphics.Drawables;
using Xamarin.Auth;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// SingleTop reuses the instance already on top of the stack instead of stacking another copy,
    /// and the screen is locked to portrait.
    /// </summary>
    [Activity(Label = "アカウント連携", Name = "garvidor.droid.views.IDLinkSetting", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait)]
    public class IDLinkSettingView : MvxActionBarActivity
    {
        /// <summary>
        /// Created with the activity on the main thread, so the popups posted through it in
        /// CooperationDeleted and ShowCooperatedDialog run on that thread even when the caller is a
        /// background task.
        /// </summary>
        private Handler handler = new Handler();
        protected CustomProgressDialog ProgressDialog;
        /// <summary>
        /// Built in OnCreate, connected in OnStart and disconnected in OnStop, so Google sign-in
        /// only works while the activity is started.
        /// </summary>
        public GoogleApiClient mGoogleApiClient;
        /// <summary>
        /// Created fresh on each Facebook link tap; until then it stays null, and OnActivityResult
        /// skips it through the null-conditional call.
        /// </summary>
        ICallbackManager callbackManager;

        /// <summary>
        /// Evaluates to null if the bound ViewModel is of another type; every use below assumes it
        /// is an IDLinkSettingViewModel.
        /// </summary>
        public new IDLinkSettingViewModel IDLinkSettingViewModel => ViewModel as IDLinkSettingViewModel;
        /// <summary>
        /// Request code that OnActivityResult uses to recognise the result of the Google sign-in
        /// intent started by SignIn.
        /// </summary>
        public const int RC_SIGN_IN = 9001;

        LinearLayout _idLinkOpen;
        LinearLayout _openContents;
        LinearLayout _closeContents;
        LinearLayout _loginInAccount;
        LinearLayout _isExpand;

        LinearLayout _firstButton;
        LinearLayout _secondButton;
        LinearLayout _thirdButton;
        LinearLayout _forthButton;
        LinearLayout _fifthButton;
        LinearLayout _sixthButton;
        LinearLayout _seventhButton;

        TextView _loginInAccountText;
        TextView _idLinkOpenText;
        TextView _loginFAQTextView;
        ImageView _loginInAccountImg;
        ImageView _idLinkOpenImg;



        ImageView _firstButtonImg;
        ImageView _secondButtonImg;
        ImageView _thirdButtonImg;
        ImageView _forthButtonImg;
        ImageView _fifthButtonImg;
        ImageView _sixthButtonImg;
        ImageView _seventhButtonImg;

        TextView _firstButtonText;
        TextView _secondButtonText;
        TextView _thirdButtonText;
        TextView _forthButtonText;
        TextView _fifthButtonText;
        TextView _sixthButtonText;
        TextView _seventhButtonText;

        LoginButton loginButton;

        IDCooperationPopupView iDCooperationDeleteFinished;

        IDCooperationPopupView iDCooperationedFinished;

        /// <summary>
        /// Kept so OnDestroy can end the IDLinkMessage subscription made in OnCreate.
        /// </summary>
        MvxSubscriptionToken _iDCooperationToken;

        IMvxMessenger _messenger = Mvx.Resolve<IMvxMessenger>();

        /// <summary>
        /// Labels for unlinked buttons. Index i here, and in allTypeCooperatedList,
        /// allLoginTypeList and resourceList, must refer to the same login method, because
        /// IdLinkState removes the same index from all four.
        /// </summary>
        List<string> allLoginTypeTextList = new List<string>() {
            "Gmailと連携する",
            "Facebookと連携する",
            "ルナルナIDと連携する",
            "メールアドレスと連携する",
            "Microsoftと連携する",
            "uIDと連携する",
            "自治体指定のIDと連携する",
        };


        /// <summary>
        /// Labels shown on a button once its method is linked, in the same order as
        /// allLoginTypeTextList.
        /// </summary>
        List<string> allTypeCooperatedList = new List<string>() {
            "Gmail連携済み",
            "Facebook連携済み",
            "ルナルナID連携済み",
            "メールアドレス連携済み",
            "Microsoft連携済み",
            "uID連携済み",
            "自治体指定のID連携済み",
        };

        /// <summary>
        /// One flag per remaining login type, true when linked. Click handlers read it by index at
        /// tap time, so a rebuild by IdLinkState changes what the next tap does.
        /// </summary>
        List<bool> cooperationStatusList = new List<bool>();

        /// <summary>
        /// Filled by IdLinkState; the empty lists here only exist until that runs.
        /// </summary>
        List<LinearLayout> linkButtonList = new List<LinearLayout>();
        List<ImageView> linkButtonImgList = new List<ImageView>();
        List<TextView> linkButtonTextList = new List<TextView>();

        /// <summary>
        /// Master order of login methods. After IdLinkState removes the current method, position i
        /// maps to the i-th visible button.
        /// </summary>
        List<LoginTypeEnum> allLoginTypeList = new List<LoginTypeEnum>() {
            LoginTypeEnum.Google,
            LoginTypeEnum.Facebook,
            LoginTypeEnum.LunaID,
            LoginTypeEnum.MailAddress,
            LoginTypeEnum.Microsoft,
            LoginTypeEnum.UID,
            LoginTypeEnum.TelbedexId,
        };

        /// <summary>
        /// Linked-state background for each method, by the same index; Microsoft and UID share one
        /// drawable, and so do MailAddress and TelbedexId.
        /// </summary>
        List<int> resourceList = new List<int>() {
            Resource.Drawable.btn_gmail_background,
            Resource.Drawable.btn_facebook_background,
            Resource.Drawable.btn_lnlnid_background,
            Resource.Drawable.btn_mail_background,
            Resource.Drawable.btn_microsoft_uid_background,
            Resource.Drawable.btn_microsoft_uid_background,
            Resource.Drawable.btn_mail_background,
        };

        /// <summary>
        /// Set-up order matters: the views must be found before IdLinkState builds the button
        /// lists, IdLinkState must run before ExpandAndFAQButton wires clicks by index, and
        /// IsHideUidAndLGCooperation hides buttons by position after GetLoginType.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Creates the Google client that SignIn and the Google link handler use.
            mGoogleApiClient = CookieManagerUtil.CreateGoogleApiClient(this);

            // The handler runs on the main thread, so ShowIDCooperationResult can touch views
            // directly.
            _iDCooperationToken = _messenger.SubscribeOnMainThread<IDLinkMessage>(ShowIDCooperationResult);



            SetContentView(Resource.Layout.IDLinkSettingView);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            SupportActionBar.Title = IDLinkSettingViewModel.Title;


            // The dialog's visibility is bound below to the view model's IsConnecting, so it shows
            // and hides itself during requests.
            ProgressDialog = new CustomProgressDialog(this, "", true);

            var set = this.CreateBindingSet<IDLinkSettingView, IDLinkSettingViewModel>();
            set.Bind(ProgressDialog)
               .For(x => x.Visible)
               .To(vm => vm.IsConnecting);
            set.Apply();

            SupportActionBar.Elevation = 0;

            //display popup which is shown after deletion is done 
            iDCooperationDeleteFinished = new IDCooperationPopupView(this, "連携を解除しました");
            //display popup which is shown after the cooperation is done
            iDCooperationedFinished = new IDCooperationPopupView(this, "連携を完了しました");

            _idLinkOpen = FindViewById<LinearLayout>(Resource.Id.IDLinkOpen);
            _isExpand = FindViewById<LinearLayout>(Resource.Id.IsExpand);

            _openContents = FindViewById<LinearLayout>(Resource.Id.open);
            _closeContents = FindViewById<LinearLayout>(Resource.Id.close);
            _loginInAccount = FindViewById<LinearLayout>(Resource.Id.LoginInAccount);
            _loginInAccountText = FindViewById<TextView>(Resource.Id.LoginInAccountText);
            _idLinkOpenText = FindViewById<TextView>(Resource.Id.IDLinkOpenText);
            _idLinkOpenImg = FindViewById<ImageView>(Resource.Id.IDLinkOpenImg);
            _loginFAQTextView = FindViewById<TextView>(Resource.Id.LoginFAQTextView);
            _loginInAccountImg = FindViewById<ImageView>(Resource.Id.LoginInAccountImg);

            loginButton = FindViewById<LoginButton>(Resource.Id.facebook_login_button);

            _firstButton = FindViewById<LinearLayout>(Resource.Id.FirstButton);
            _secondButton = FindViewById<LinearLayout>(Resource.Id.SecondButton);
            _thirdButton = FindViewById<LinearLayout>(Resource.Id.ThirdButton);
            _forthButton = FindViewById<LinearLayout>(Resource.Id.ForthButton);
            _fifthButton = FindViewById<LinearLayout>(Resource.Id.FifthButton);
            _sixthButton = FindViewById<LinearLayout>(Resource.Id.SixthButton);
            _seventhButton = FindViewById<LinearLayout>(Resource.Id.SevenButton);

            _firstButtonImg = FindViewById<ImageView>(Resource.Id.FirstButtonImg);
            _secondButtonImg = FindViewById<ImageView>(Resource.Id.SecondButtonImg);
            _thirdButtonImg = FindViewById<ImageView>(Resource.Id.ThirdButtonImg);
            _forthButtonImg = FindViewById<ImageView>(Resource.Id.ForthButtonImg);
            _fifthButtonImg = FindViewById<ImageView>(Resource.Id.FifthButtonImg);
            _sixthButtonImg = FindViewById<ImageView>(Resource.Id.SixthButtonImg);
            _seventhButtonImg = FindViewById<ImageView>(Resource.Id.SevenButtonImg);

            _firstButtonText = FindViewById<TextView>(Resource.Id.FirstButtonText);
            _secondButtonText = FindViewById<TextView>(Resource.Id.SecondButtonText);
            _thirdButtonText = FindViewById<TextView>(Resource.Id.ThirdButtonText);
            _forthButtonText = FindViewById<TextView>(Resource.Id.ForthButtonText);
            _fifthButtonText = FindViewById<TextView>(Resource.Id.FifthButtonText);
            _sixthButtonText = FindViewById<TextView>(Resource.Id.SixthButtonText);
            _seventhButtonText = FindViewById<TextView>(Resource.Id.SevenButtonText);

            // Builds the button lists and their initial look from locally saved link state;
            // OnResume later refreshes it from the server.
            IdLinkState();
            ExpandAndFAQButton(); // set onclick event
            GetLoginType(); // initial setup of current login method display
            IsHideUidAndLGCooperation();
        }

        /// <summary>
        /// Runs on every return to this screen, including after the sign-in screens started by the
        /// link buttons. The refresh runs on a background task and hands UI work back through
        /// RunOnUiThread.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            Task.Run(async () =>
            {
                await GetCooperationInfo();
            });
        }

        /// <summary>
        /// Reconnects the Google client only when it is not connected, pairing with the Disconnect
        /// in OnStop.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            GAManager.SendScreen(IDLinkSettingViewModel.Title);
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

        /// <summary>
        /// Ends the messenger subscription so messages no longer reach this finished activity; the
        /// token is checked against its default first.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (_iDCooperationToken != default(MvxSubscriptionToken))
            {
                Mvx.Resolve<IMvxMessenger>().Unsubscribe<IDLinkMessage>(_iDCooperationToken);
            }
        }

        /// <summary>
        /// The up arrow closes the screen. The MainMenu item opens the menu view. Anything else
        /// goes to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }

            if (item.ItemId == Resource.Id.MainMenu)
            {
                ShowMenuView();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The first Back press closes the screen; repeated key events are ignored. Every other key
        /// returns false without calling the base handler.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back && e.RepeatCount == 0)
            {
                Finish();
                return true;
            }
            return false;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// cooperation button might not be displayed if not ready
        /// </summary>

        public void IsHideUidAndLGCooperation()
        {
            // Hides buttons by position, which works because of the order IdLinkState gives them.
            // If the user logged in with a method from allLoginTypeList, that method is removed,
            // so UID and TelbedexId fall on the fifth and sixth buttons. With Twitter nothing is
            // removed and all seven buttons stay, so they fall on the sixth and seventh.
            if (IDLinkSettingViewModel.ShouldHideUidAndLGCooperation)
            {
                _sixthButton.Visibility = ViewStates.Gone;
                // Twitter login keeps seven buttons, so the second hidden button is the seventh;
                // otherwise it is the fifth.
                if (IDLinkSettingViewModel.LoginType == EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Twitter))
                {
                    _seventhButton.Visibility = ViewStates.Gone;
                } else
                {
                    _fifthButton.Visibility = ViewStates.Gone;
                }
            }
        }
        /// <summary>
        /// Sets up the badge for the current login method. Most cases remove the badge image from
        /// its layout and keep only the colored background and label. Facebook and Twitter set a
        /// logo instead.
        /// </summary>
        public void GetLoginType()
        {
            // Only a Twitter login needs the seventh button, because nothing is removed from the
            // seven-method list in that case.
            if (IDLinkSettingViewModel.LoginType != EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Twitter))
            {
                _seventhButton.Visibility = ViewStates.Gone;
            }
            // The cases compare against the view model's LoginType display strings, such as
            // "LNLNId" and "TelbedexId", not against the enum member names. An unmatched value
            // leaves the badge as laid out.
            switch ((string)IDLinkSettingViewModel.LoginType)
            {
                case "Google":
                    {
                        _loginInAccount.RemoveView(_loginInAccountImg);
                        _loginInAccount.SetBackgroundResource(Resource.Drawable.btn_gmail_background);

                        _loginInAccountText.Text = "Gmail";
                        break;
                    }
                case "Facebook":
                    {
                        _loginInAccountImg.SetImageResource(Resource.Drawable.logo_facebook_xxhdpi);
                        _loginInAccount.SetBackgroundResource(Resource.Drawable.btn_facebook_background);

                        _loginInAccountText.Text = "Facebook";
                        break;
                    }
                case "uID":
                    {
                        _loginInAccount.RemoveView(_loginInAccountImg);
                        _loginInAccount.SetBackgroundResource(Resource.Drawable.btn_microsoft_uid_background);
                        _loginInAccountText.Text = "uID";
                        break;
                    }
                case "Twitter":
                    {
                        _loginInAccountImg.SetImageResource(Resource.Drawable.logo_twitter_xxhdpi);
                        _loginInAccount.SetBackgroundResource(Resource.Drawable.btn_twitter_background);
                        _loginInAccountText.Text = "Twitter";
                        break;
                    }
                case "OriginalId":
                    {
                        _loginInAccount.RemoveView(_loginInAccountImg);
                        _loginInAccount.SetBackgroundResource(Resource.Drawable.btn_mail_background);
                        _loginInAccountText.Text = "メールアドレス";
                        break;
                    }
                case "LNLNId":
                    {
                        _loginInAccount.RemoveView(_loginInAccountImg);
                        _loginInAccount.SetBackgroundResource(Resource.Drawable.btn_lnlnid_background);
                        _loginInAccountText.Text = "ルナルナID";
                        break;
                    }
                case "TelbedexId":
                    {
                        _loginInAccount.RemoveView(_loginInAccountImg);
                        _loginInAccount.SetBackgroundResource(Resource.Drawable.btn_mail_background);
                        _loginInAccountText.Text = "自治体指定のID";
                        break;
                    }
                case "Microsoft":
                    {
                        _loginInAccount.RemoveView(_loginInAccountImg);
                        _loginInAccount.SetBackgroundResource(Resource.Drawable.btn_microsoft_uid_background);
                        _loginInAccountText.Text = "Microsoft";
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Wires each entry of linkButtonList to the login type at the same index, so IdLinkState
        /// must already have filled and trimmed both lists. The loop runs over the button count, so
        /// any login type past the last button gets no handler.
        /// </summary>
        public void ExpandAndFAQButton()
        {
            for (int i = 0; i < linkButtonList.Count; i++)
            {
                Cooperation(linkButtonList[i], allLoginTypeList[i], i);
            }

            // Opens the FAQ in an external browser or in an in-app view, depending on a settings
            // flag, then records the tap as an analytics event.
            _loginFAQTextView.Click += (a, b) =>
            {
                if (SettingsManager.Settings.OpenFAQByBrowser)
                {
                    OpenWebBrowser("http://helpdesk.example/category/show/2574?site_domain=bosimofaq002");
                }
                else
                {
                    IDLinkSettingViewModel.GoToFAQView();
                }
                GAManager.SendEvent(IDLinkSettingViewModel.Title, "タップ", "お困りの方はこちら");
            };

            // The open and close controls swap with each other and show or hide the expandable
            // section _isExpand.
            _openContents.Click += (a, b) =>
           {
               _isExpand.Visibility = ViewStates.Visible;
               _openContents.Visibility = ViewStates.Gone;
               _closeContents.Visibility = ViewStates.Visible;
           };

            _closeContents.Click += (a, b) =>
            {
                _isExpand.Visibility = ViewStates.Gone;
                _closeContents.Visibility = ViewStates.Gone;
                _openContents.Visibility = ViewStates.Visible;
            };
        }

        /// <summary>
        /// Rebuilds the button lists and link flags, and restyles every button. It runs from
        /// OnCreate and again after each successful GetCooperationInfo; the view lists are
        /// recreated each time, while the type lists only lose the current method on the first
        /// call.
        /// </summary>
        void IdLinkState()
        {

            // Seven buttons in layout order; index 6 is removed below unless the login type is
            // Twitter.
            linkButtonList = new List<LinearLayout>() {
                _firstButton,
                _secondButton,
                _thirdButton,
                _forthButton,
                _fifthButton,
                _sixthButton,
                _seventhButton,
            };

            linkButtonImgList = new List<ImageView>() {
                _firstButtonImg,
                _secondButtonImg,
                _thirdButtonImg,
                _forthButtonImg,
                _fifthButtonImg,
                _sixthButtonImg,
                _seventhButtonImg,
            };


            linkButtonTextList = new List<TextView>() {
                _firstButtonText,
                _secondButtonText,
                _thirdButtonText,
                _forthButtonText,
                _fifthButtonText,
                _sixthButtonText,
                _seventhButtonText,
            };

            // Reads the display names of linked methods from local settings. A null or empty list
            // leaves every method marked unlinked.
            List<string> cooperationList = Settings.Local.Get<List<string>>("SaveCooperationListKey");
            cooperationStatusList.Clear();

            // When the login type is not Twitter, the seventh button is dropped so the button
            // count matches the six types left once the current method is removed.
            if (IDLinkSettingViewModel.LoginType != EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Twitter)) {
                linkButtonList.RemoveAt(6);
                linkButtonImgList.RemoveAt(6);
                linkButtonTextList.RemoveAt(6);
            }
  
            // Drops the current login method from all four parallel lists so positions stay
            // aligned. Example: for a Google login, index 0 is removed, and button 1 then maps to
            // Facebook, button 2 to LunaID, and so on. On later calls nothing matches, because the
            // method is already gone.
            for (int i = 0; i < allLoginTypeList.Count; i++)
            {
                if (EnumUtil<LoginTypeEnum>.DisplayName(allLoginTypeList[i]) == IDLinkSettingViewModel.LoginType)
                {
                    // remove login method which you are currently loggin in from the lists
                    allLoginTypeList.RemoveAt(i);
                    allLoginTypeTextList.RemoveAt(i);
                    allTypeCooperatedList.RemoveAt(i);
                    resourceList.RemoveAt(i);
                }
            }

            // Builds one flag per remaining type, in the same order, by matching the type's
            // display name against the saved list.
            for (int j = 0; j < allLoginTypeList.Count; j++)
            {
                if (cooperationList != null && cooperationList.Count > 0 && cooperationList.Contains(EnumUtil<LoginTypeEnum>.DisplayName(allLoginTypeList[j])))
                {
                    cooperationStatusList.Add(true);
                }
                else
                {
                    cooperationStatusList.Add(false);
                }
            }

            // Assumes cooperationStatusList and the type lists have at least as many entries as
            // there are buttons.
            for (int i = 0; i < linkButtonList.Count; i++)
            {
                if (cooperationStatusList[i])
                {
                    // Only the Facebook button shows an icon when linked; other linked buttons
                    // keep whatever their image view already shows.
                    if (allLoginTypeList[i] == LoginTypeEnum.Facebook)
                    {
                        linkButtonImgList[i].SetImageResource(Resource.Drawable.logo_facebook_xxhdpi);
                        linkButtonImgList[i].Visibility = ViewStates.Visible;
                    }

                    linkButtonTextList[i].Text = allTypeCooperatedList[i];
                    linkButtonList[i].SetBackgroundResource(resourceList[i]);
                    linkButtonTextList[i].SetTextColor(Color.White);

                }
                else
                {
                    // Unlinked style: the plain label, the shared idlink background, grey text
                    // (134,134,134) and a hidden icon.
                    linkButtonTextList[i].Text = allLoginTypeTextList[i];
                    linkButtonList[i].SetBackgroundResource(Resource.Drawable.btn_idlink_background);
                    linkButtonTextList[i].SetTextColor(Color.Rgb(134, 134, 134));
                    linkButtonImgList[i].Visibility = ViewStates.Gone;
                }
            }

        }

        /// <summary>
        /// Adds one click handler to a button based on its login type. Each handler checks
        /// cooperationStatusList[index] when tapped: a linked method opens the unlink confirmation,
        /// and an unlinked one logs an analytics event and starts linking for that type. A type
        /// without a case gets no handler.
        /// </summary>
        public void Cooperation(LinearLayout textViewbutton, LoginTypeEnum loginType, int index)
        {
            switch (loginType)
            {
                case LoginTypeEnum.Google:
                    textViewbutton.Click += (a, b) =>
                    {
                        if (cooperationStatusList[index])
                        {
                            ShowIsDeleteDialog(LoginTypeEnum.Google);
                        }
                        else
                        {
                            GAManager.SendEvent(IDLinkSettingViewModel.Title, "タップ", "Gmail " + IDLinkSettingViewModel.Title);

                            //check if device supports google user verification framework
                            if (GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this) == ConnectionResult.Success)
                            {
                                // Clears cookies and signs the Google client out before SignIn, so
                                // the user picks an account again instead of reusing a cached one.
                                CookieManagerUtil.RemoveCookies(this);
                                CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);
                                SignIn();
                            }
                            else
                            {
                                Toast.MakeText(this, "お使いの端末はGoogleのフレームワークをサポートしておりません。他の登録方法を選択してください。", ToastLength.Short).Show();
                            }

                        }
                    };
                    break;
                case LoginTypeEnum.Facebook:
                    textViewbutton.Click += (a, b) =>
                    {
                        if (cooperationStatusList[index])
                        {
                            ShowIsDeleteDialog(LoginTypeEnum.Facebook);
                        }
                        else
                        {
                            // A new callback manager on each tap; OnActivityResult forwards
                            // Facebook's activity result to it.
                            callbackManager = global::Xamarin.Facebook.CallbackManagerFactory.Create();
                            GAManager.SendEvent(IDLinkSettingViewModel.Title, "タップ", "Facebook " + IDLinkSettingViewModel.Title);

                            // Logging out first makes the login button start a fresh Facebook
                            // login instead of reusing the current session.
                            LoginManager.Instance.LogOut();

                            // Starts the Facebook login through the layout's login button. The
                            // outcome comes back through OnActivityResult and callbackManager, so
                            // registering the callback right after this still catches it.
                            loginButton.PerformClick();

                            // Only success is handled. The Facebook access token is sent to the
                            // view model, and a true result shows the completion popup and
                            // refreshes state. Cancel and error have no handlers, so nothing
                            // happens in those cases.
                            var FacebookCallback = new FacebookCallback<global::Xamarin.Facebook.Login.LoginResult>
                            {
                                HandleSuccess = async (loginResult) =>
                                {
                                    IDCooperationRequest idIDCooperationRequest = new IDCooperationRequest()
                                    {
                                        Token = loginResult.AccessToken.Token
                                    };

                                    if (await IDLinkSettingViewModel.IDCooperation(idIDCooperationRequest, LoginTypeEnum.Facebook))
                                    {
                                        ShowCooperatedDialog();
                                    }

                                }
                            };

                            LoginManager.Instance.RegisterCallback(callbackManager, FacebookCallback);
                        }
                    };
                    break;
                case LoginTypeEnum.Microsoft:
                    textViewbutton.Click += (a, b) =>
                    {
                        if (cooperationStatusList[index])
                        {
                            ShowIsDeleteDialog(LoginTypeEnum.Microsoft);
                        }
                        else
                        {
                            GAManager.SendEvent(IDLinkSettingViewModel.Title, "タップ", "Microsoft " + IDLinkSettingViewModel.Title);
                            // The first callback does nothing. The second gets the access token
                            // from the Microsoft OAuth flow and sends it to the view model as a
                            // Microsoft link request.
                            AuthService authService = new AuthService(delegate(){}, async (accessToken, secret) =>
                                {
                                    IDCooperationRequest idIDCooperationRequest = new IDCooperationRequest()
                                    {
                                        Token = accessToken
                                    };

                                    if (await IDLinkSettingViewModel.IDCooperation(idIDCooperationRequest, LoginTypeEnum.Microsoft))
                                    {
                                        // Marshals to the UI thread before showing the popup and
                                        // starting the refresh.
                                        RunOnUiThread(ShowCooperatedDialog);
                                    }
                                });
                            // Builds the OAuth2 authenticator from the Microsoft settings; its
                            // GetUI intent below opens the sign-in screen.
                            var auth = authService.Auth2(new MicrosoftAuthObject());

                            StartActivity(auth.GetUI(this));
                        }
                    };
                    break;
                case LoginTypeEnum.UID:
                    textViewbutton.Click += (a, b) =>
                    {
                        if (cooperationStatusList[index])
                        {
                            ShowIsDeleteDialog(LoginTypeEnum.UID);
                        }
                        else
                        {
                            GAManager.SendEvent(IDLinkSettingViewModel.Title, "タップ", "uID " + IDLinkSettingViewModel.Title);
                            // uID, LunaID, MailAddress and TelbedexId linking is left to the view
                            // model; the result comes back as an IDLinkMessage or through the
                            // OnResume refresh.
                            IDLinkSettingViewModel.OpenUidCooperation();
                        }
                    };
                    break;
                case LoginTypeEnum.LunaID:
                    textViewbutton.Click += (a, b) =>
                    {
                        if (cooperationStatusList[index])
                        {
                            ShowIsDeleteDialog(LoginTypeEnum.LunaID);
                        }
                        else
                        {
                            GAManager.SendEvent(IDLinkSettingViewModel.Title, "タップ", "ルナルナID " + IDLinkSettingViewModel.Title);
                            IDLinkSettingViewModel.OpenLunaIDCooperation();
                        }
                    };
                    break;
                case LoginTypeEnum.MailAddress:
                    textViewbutton.Click += (a, b) =>
                    {
                        if (cooperationStatusList[index])
                        {
                            ShowIsDeleteDialog(LoginTypeEnum.MailAddress);
                        }
                        else
                        {
                            GAManager.SendEvent(IDLinkSettingViewModel.Title, "タップ", "メールアドレス " + IDLinkSettingViewModel.Title);
                            IDLinkSettingViewModel.OpenMailAddressCooperation();
                        }
                    };
                    break;
                case LoginTypeEnum.TelbedexId:
                    textViewbutton.Click += (a, b) =>
                    {
                        if (cooperationStatusList[index])
                        {
                            ShowIsDeleteDialog(LoginTypeEnum.TelbedexId);
                        }
                        else
                        {
                            GAManager.SendEvent(IDLinkSettingViewModel.Title, "タップ", "サンプル市" + IDLinkSettingViewModel.Title);
                            IDLinkSettingViewModel.OpenTelbedexCooperation();
                        }
                    };
                    break;
            }

        }


        /// <summary>
        /// Shows a confirmation popup for unlinking. The action passed in runs only when the user
        /// confirms; it asks the view model to delete the link and, on success, refreshes and shows
        /// the "unlinked" popup.
        /// </summary>
        private void ShowIsDeleteDialog(LoginTypeEnum type)
        {
            // async lambda assigned to an Action, so the popup does not wait for the delete to
            // finish.
            Action action = async () =>
            {
                if (await IDLinkSettingViewModel.IDCooperationDelete(type))
                {
                    CooperationDeleted();
                }
            };

            //display popup which asks whether cooperation should be deleted
            IDCooperationPopupView DeletePopup = new IDCooperationPopupView(this, "連携を解除しますか？", "解除するとこのアカウントでログインができなくなります。再設定はアカウント連携画面よりいつでも連携可能です。", true, action);

            DeletePopup.Show();
        }

        /// <summary>
        /// Fetches link state with the stored access token, then rebuilds the buttons on the UI
        /// thread. A false result leaves the current buttons unchanged. Callers start it with
        /// Task.Run, so the request itself runs off the UI thread.
        /// </summary>
        private async Task GetCooperationInfo()
        {
            IDCooperationRequest idIDCooperationRequest = new IDCooperationRequest()
            {
                Token = IDLinkSettingViewModel.AccessToken
            };
            // Per the overview, the rebuild reads SaveCooperationListKey from local settings, so
            // this call is expected to refresh that setting before IdLinkState runs.
            var result = await IDLinkSettingViewModel.GetIDCooperationInfoList(idIDCooperationRequest);

            RunOnUiThread(() =>
            {
                //refresh login methods status
                if (result)
                {
                    IdLinkState();
                }
            });
        }
        /// <summary>
        /// Starts a background refresh and, without waiting for it, posts the "unlinked" popup to
        /// the main thread.
        /// </summary>
        void CooperationDeleted()
        {
            Task.Run(async () =>
            {
                await GetCooperationInfo();
            });

            // Posting through handler keeps the popup on the main thread even when this runs from
            // an async continuation.
            handler.Post(() => iDCooperationDeleteFinished.Show());
        }

        /// <summary>
        /// Same pattern as CooperationDeleted, for a completed link: refresh in the background and
        /// post the "linked" popup.
        /// </summary>
        private void ShowCooperatedDialog()
        {
            Task.Run(async () =>
            {
                await GetCooperationInfo();
            });

            handler.Post(() => iDCooperationedFinished.Show());
        }

        #region SNS連携

        #region google

        /// <summary>
        /// Casts the Java result to a Google sign-in result and handles it in the same way as the
        /// RC_SIGN_IN path in OnActivityResult.
        /// </summary>
        public void OnResult(Java.Lang.Object result)
        {
            HandleSignInResult((GoogleSignInResult)result);
        }

        /// <summary>
        /// Facebook's callback manager gets every activity result first (when one exists). Then
        /// only RC_SIGN_IN results are read as Google sign-in.
        /// </summary>
        protected override void OnActivityResult(int requestCode, global::Android.App.Result resultCode, Intent data)
        {
            callbackManager?.OnActivityResult(requestCode, (int)resultCode, data);
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == RC_SIGN_IN)
            {
                GoogleSignInResult result = Auth.GoogleSignInApi.GetSignInResultFromIntent(data);
                HandleSignInResult(result);
            }
        }

        /// <summary>
        /// google login callback
        /// </summary>
        /// <param name="result"></param>
        private async void HandleSignInResult(GoogleSignInResult result)
        {
            // A failed or cancelled Google sign-in is ignored. On success the account's ID token,
            // not an access token, is sent as the Google link request.
            if (result.IsSuccess)
            {
                var token = result.SignInAccount.IdToken;

                IDCooperationRequest idIDCooperationRequest = new IDCooperationRequest
                {
                    Token = token
                };

                if (await IDLinkSettingViewModel.IDCooperation(idIDCooperationRequest, LoginTypeEnum.Google))
                {
                    ShowCooperatedDialog();
                }
            }
        }

        #endregion

        /// <summary>
        /// Opens Google's account picker. The result returns to OnActivityResult with RC_SIGN_IN.
        /// </summary>
        public void SignIn()
        {
            var signIntent = Auth.GoogleSignInApi.GetSignInIntent(mGoogleApiClient);
            StartActivityForResult(signIntent, RC_SIGN_IN);
        }

        #endregion

        /// <summary>
        /// Adapts Facebook's Java callback interface to C# delegates. Each delegate is optional; an
        /// unset one makes its event a no-op.
        /// </summary>
        class FacebookCallback<TResult> : Java.Lang.Object, IFacebookCallback where TResult : Java.Lang.Object
        {
            public Action HandleCancel { get; set; }
            public Action<FacebookException> HandleError { get; set; }
            public Action<TResult> HandleSuccess { get; set; }

            public void OnCancel()
            {
                HandleCancel?.Invoke();
            }

            public void OnError(FacebookException error)
            {
                HandleError?.Invoke(error);
            }

            /// <summary>
            /// JavaCast converts the untyped Java result into TResult, such as LoginResult, before
            /// calling the success delegate.
            /// </summary>
            public void OnSuccess(Java.Lang.Object result)
            {
                HandleSuccess?.Invoke(result.JavaCast<TResult>());
            }
        }

        /// <summary>
        /// Handles link results from flows outside this activity. Success refreshes and shows the
        /// completion popup; "unavailable" shows an alert. Any other result type is ignored.
        /// </summary>
        void ShowIDCooperationResult(IDLinkMessage message)
        {
            if (message.LinkType == IDLinkResultEnum.CooperationSuccessed)
            {
                ShowCooperatedDialog();
            }
            else if (message.LinkType == IDLinkResultEnum.CooperationUnavailable)
            {
                ShowIDLinkUnavailableDialog();
            }
        }

        /// <summary>
        /// Tells the user that the account is already in use and cannot be linked. It is dismissed
        /// with OK or with Back, since it is cancelable.
        /// </summary>
        public void ShowIDLinkUnavailableDialog()
        {

            AlertDialog dialog = new AlertDialog.Builder(this).Create();

            dialog.SetMessage("既に利用中のアカウントのため、連携することができませんでした。\n別のアカウントで連携いただきますようお願いいたします。");
            dialog.SetTitle("確認");
            dialog.SetCancelable(true);

            // The OK button only closes the dialog; nothing is retried or refreshed.
            dialog.SetButton("OK", (s, e) =>
            {
                dialog.Dismiss();
            });

            dialog.Show();
        }
    }
}
