/*
 * Launcher activity that prepares app start-up and hands the decisions to SplashViewModel.
 * OnCreate records how the app was opened: view-intent extras, the notification category and push
 * data. It also subscribes to messenger messages for a required update, an unregistration and a
 * forced re-login, creates a Google API client and may start crash reporting. OnResume may clear
 * the badge, starts the version check with the device language and shows a stored custom splash
 * image. OnStart connects the client and reads a Firebase Dynamic Link, and NoHistory keeps this
 * activity off the back stack.
 */
using System;
using System.IO;
using GarviDor.Core;
using GarviDor.Core.Utils;
using GarviDor.Droid.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Messages;
using Firebase.DynamicLinks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Android.Gms.Common.Apis;
using Android.Gms.Tasks;
using Android.Net;
using Java.Lang;
using ME.Leolin.Shortcutbadger;
using MvvmCross;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Messenger;
using Environment = System.Environment;
using Path = System.IO.Path;

namespace GarviDor.Droid.Views
{
    [Activity(MainLauncher = true, Name = "garvidor.droid.views.SplashView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true)]
    public class SplashView : MvxActionBarActivity
    {
        /// <summary>
        /// The messenger is resolved on first use and cached in _messenger.
        /// </summary>
        public IMvxMessenger Messenger => _messenger ?? (_messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>());

        public SplashViewModel SplashViewModel => ViewModel as SplashViewModel;

        /// <summary>
        /// The tokens are kept in fields so they stay referenced while subscribed and can be handed
        /// to Unsubscribe in OnDestroy.
        /// </summary>
        MvxSubscriptionToken _versionUpMessageToken;
        MvxSubscriptionToken _unRegisteredMessageToken;
        MvxSubscriptionToken _openGotoLoginConfirmMessage;
        GoogleApiClient mGoogleApiClient;
        IMvxMessenger _messenger;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ApplicationLifecycleHandler.Register(Application);
            Acr.Settings.Settings.Local.Set("SettingServiceKey_PlatformName", "Android");
            // The splash layout is set only when customization is enabled and the image file
            // exists; otherwise no content view is set, and OnResume checks the same conditions
            // before looking up splash_image.
            if (SettingsManager.Settings.SplashImageCustomizeEnabled && File.Exists(Path.Combine(FilesDir.Path, "SplashImage")))
            {
                SetContentView(Resource.Layout.SplashScreen);
            }
            // Both methods read the launching Intent and copy what they find into the view model
            // before OnResume starts the version download.
            StartByUrl();
            StartByNotification();
            _versionUpMessageToken = Messenger.SubscribeOnMainThread<ShowVersionUpDialogMessage>(ShowVersionUpDialog);
            _unRegisteredMessageToken = Messenger.SubscribeOnMainThread<UnRegisterMessage>(RemoveData);
            _openGotoLoginConfirmMessage = Messenger.SubscribeOnMainThread<OpenGotoLoginConfirmMessage>(OpenGotoLoginConfirmDialog);
            // The client is created here, connected in OnStart and disconnected in OnStop; the
            // sign-out paths also pass it to GoogleSignOut.
            mGoogleApiClient = CookieManagerUtil.CreateGoogleApiClient(this);

            StartService(new Intent(this, typeof(OnClearFromRecentService)));
            GetDataInfoPushNotification();
            if(SettingsManager.Settings.CrashLogEnabled)
            {
                Microsoft.AppCenter.AppCenter.Start(SettingsManager.Settings.AppCenterSecret_Android, typeof(Microsoft.AppCenter.Crashes.Crashes));
            }
        }

        private void GetDataInfoPushNotification()
        {
            // Missing extras give type 0 and null strings; an empty itemId is normalized to an
            // empty string, while pushId may stay null.
            int type = Intent.GetIntExtra(NotificationUtil.IntentKeyPushType, 0);
            string itemId = Intent.GetStringExtra(NotificationUtil.IntentKeyPushItemID);
            string pushId = Intent.GetStringExtra(NotificationUtil.IntentKeyPushID);
            if(string.IsNullOrEmpty(itemId))
            {
                itemId = "";
            }
            SplashViewModel.PushType = type;
            SplashViewModel.ItemId = itemId;
            SplashViewModel.PushId = pushId;
        }

        protected override void OnResume()
        {
            base.OnResume();
            ResetBadge();
            // IsJP tells the version download whether the UI language is Japanese.
            SplashViewModel.DownloadVersion(IsJP());
            
            if(SettingsManager.Settings.SplashImageCustomizeEnabled)
            {
                if (File.Exists(Path.Combine(FilesDir.Path, "SplashImage")))
                {
                    // This is set to true whenever the file exists, even if decoding then fails.
                    SplashViewModel.IsSplashImageCustomizeExist = true;
                    try
                    {
                        var bm = BitmapFactory.DecodeFile(Path.Combine(FilesDir.Path, "SplashImage"));
                        FindViewById<ImageView>(Resource.Id.splash_image).SetImageBitmap(bm);
                    }
                    catch(Java.IO.IOException ioe)
                    {
                        //ファイルの展開に失敗
                    }
                }
            }
            else
            {
                SplashViewModel.IsSplashImageCustomizeExist = false;
            }
            
        }

        protected override void OnStart()
        {
            // Tracking is off only while base.OnStart runs and is switched back on afterwards; the
            // screen is then reported under a fixed name.
            GAManager.AutoTracking = false;
            base.OnStart();
            GAManager.AutoTracking = true;
            GAManager.SendScreen("スプラッシュ");

            if (!mGoogleApiClient.IsConnected)
            {
                mGoogleApiClient.Connect();
            }

            // Firebase Dynamic Link の処理を行う
            // see: https://firebase.google.com/docs/dynamic-links/android/receive?authuser=0
            if (SettingsManager.Settings.DynamicLinkEnable)
            {
                // One listener type handles both outcomes; a failure does nothing.
                FirebaseDynamicLinks.Instance.GetDynamicLink(Intent)
                    .AddOnSuccessListener(new DynamicLinkListener(this))
                    .AddOnFailureListener(new DynamicLinkListener(this));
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
            Messenger.Unsubscribe<ShowVersionUpDialogMessage>(_versionUpMessageToken);
            Messenger.Unsubscribe<UnRegisterMessage>(_unRegisteredMessageToken);
            Messenger.Unsubscribe<OpenGotoLoginConfirmMessage>(_openGotoLoginConfirmMessage);
        }

        void ShowVersionUpDialog(ShowVersionUpDialogMessage message)
        {
            // ここに行くと、最新バージョンでない事が確定しているので、ダウンロードしてもらう
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            // The dialog is not cancelable, so only OK closes it; OK opens the download URL from
            // settings through an ACTION_VIEW intent.
            alert.SetTitle(message.Title)
                .SetMessage(message.Message)
                .SetCancelable(false)
                .SetPositiveButton("OK", (s, e) =>
                {
                    Android.Net.Uri uri = Android.Net.Uri.Parse(SettingsManager.Settings.AppDownloadUrlForAndroid);
                    Intent intent = new Intent(Intent.ActionView, uri);
                    StartActivity(intent);
                });

            alert.Show();
        }

        void OpenGotoLoginConfirmDialog(OpenGotoLoginConfirmMessage message)
        {
            AlertDialog alert = new AlertDialog.Builder(this).Create();
            alert.SetMessage("ユーザーデータの更新ができませんでした。\nログインをしなおしてください。");
            alert.SetCancelable(false);
            // The OK handler performs the same cleanup as RemoveData, in the same order, and then
            // navigates to login with the language flag.
            alert.SetButton("OK", (s, e) =>
            {
                // ログイン画面へ遷移
                SplashViewModel.RestoreAllData();
                SharedPreferenceManager.SetSharingCode(this, string.Empty);
                CookieManagerUtil.RemoveCookies(this);
                CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);
                SplashViewModel.GotoLogin(IsJP());
            });

            alert.Show();
        }

        /// <summary>
        /// Clears the view model's data, the stored sharing code and cookies, and signs out of
        /// Google, in that order.
        /// </summary>
        void RemoveData(UnRegisterMessage message)
        {
            SplashViewModel.RestoreAllData();
            SharedPreferenceManager.SetSharingCode(this, string.Empty);
            CookieManagerUtil.RemoveCookies(this);
            CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);
        }

        /// <summary>
        ///     URLスタートかどうかを判定する
        /// </summary>
        public void StartByUrl()
        {
            // The constant is the receiver of Equals, so a null Action just fails the test; only
            // view intents are inspected.
            if (Intent != null && Intent.ActionView.Equals(Intent.Action))
            {
                string bookShareCode = Intent.GetStringExtra("code");
                string eventUrl = Intent.GetStringExtra("url");

                // Each extra is copied into two view-model properties; an empty or missing extra
                // leaves both unchanged.
                if (!string.IsNullOrEmpty(bookShareCode))
                {
                    // 外部アプリ経由で起動された場合
                    SplashViewModel.BookShareCode = bookShareCode;
                    SplashViewModel.AndroidBookSharingCode = SplashViewModel.BookShareCode;
                }

                if (!string.IsNullOrEmpty(eventUrl))
                {
                    // 招待イベント経由で起動された場合
                    SplashViewModel.EventUrl = eventUrl;
                    SplashViewModel.AndroidEventUrl = SplashViewModel.EventUrl;
                }
            }
        }

        /// <summary>
        ///     通知から起動されたかどうかを判定する
        /// </summary>
        public void StartByNotification()
        {
            if (Intent != null)
            {
                // -1 marks a missing extra and falls into default.
                var categoryValue = Intent.GetIntExtra(BaseNotificationUtil.CategoryKey, -1);
                switch (categoryValue)
                {
                    case 0: // 予防接種
                        GAManager.SendEvent(
                            "端末ホーム",
                            "タップ",
                            "予防接種プッシュ通知");
                        break;
                    case 1: // 行事
                    // Category 1, -1 and any unknown value send nothing; 2 and 3 share one event.
                    default:
                        break;
                    case 2: // 乳幼児健診
                    case 3:
                        GAManager.SendEvent(
                            "端末ホーム",
                            "タップ",
                            "乳幼児健診プッシュ通知");
                        break;
                }
            }
        }

        /// <summary>
        /// Any exception while reading the locale yields false, as does any language other than ja.
        /// </summary>
        bool IsJP()
        {
            try
            {
                string language = Resources.Configuration.Locale.Language;
                var ret = "ja".Equals(language);
                return ret;
            }
            catch (System.Exception e)
            {
                return false;
            }
        }

        void ResetBadge()
        {
            // The badge is removed only while the first-open flag is set; clearing the flag skips
            // removal on later resumes until the flag is set again.
            if (SharedPreferenceManager.IsOpenAppFirstTime(this))
            {
                ShortcutBadger.RemoveCount(this);
                // Priverelアプリが起動する毎にBadgeを初期化する
                SharedPreferenceManager.SetOpenAppFirstTime(this, false);
            }
        }

        /// <summary>
        /// Firebase Dynamic Link を取得したときの処理を行う
        /// </summary>
        class DynamicLinkListener : Java.Lang.Object, IOnSuccessListener, IOnFailureListener
        {
            private readonly Activity _activity;

            public DynamicLinkListener(Activity activity)
            {
                _activity = activity;
            }

            public void OnSuccess(Java.Lang.Object result)
            {
                if (result != null)
                {
                    // This is null when the result is not PendingDynamicLinkData or has no link,
                    // and the event is still sent with that null value.
                    var deepLink = (result as PendingDynamicLinkData)?.Link?.ToString();

                    GAManager.SendEvent("DeepLink", "Receive", "Launch App From DynamicLinks", deepLink);
                }
            }

            public void OnFailure(Java.Lang.Exception e)
            {
            }
        }
    }
}
