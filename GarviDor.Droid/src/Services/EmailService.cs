/*
 * Builds the body text for a support inquiry email. It contains a placeholder for the user's
 * message, then the device model, Android release and app version name. The user ID, city name and
 * zip code are added only when the user is logged in.
 */
using Acr.Settings;
using Android.Content.PM;
using Android.OS;
using GarviDor.Core;
using GarviDor.Core.Services;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace GarviDor.Droid.Services {
    public class EmailService : IEmailService {
        private ILoginService _loginService;
        private IUserService _userService;

        public EmailService(ILoginService loginService, IUserService userService) {
            _loginService = loginService;
            _userService = userService;
        }

        public string CreateEmailTemplate() {
            // The current top activity supplies the package manager, so this method depends on an
            // activity being in front.
            var activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            PackageInfo packageInfo = activity.PackageManager.GetPackageInfo(activity.PackageName, 0);
            //▶OSバージョン
            string model = Build.Model;
            string version = Build.VERSION.Release;

            //▶アプリバージョン
            string appVersion = packageInfo.VersionName;

            //お客様UID・自治体名・郵便番号
            var isLoggedIn = _loginService.IsLoggedIn();
            // City and zip code are read from local settings with null defaults. In the template,
            // each account field shows the not-logged-in marker when the user is logged out. A
            // logged-in user with no stored value gets an empty slot, because null interpolates as
            // empty.
            string cliyName = Settings.Local.Get<string>("CityName", null);
            string zipCode = Settings.Local.Get<string>("ZipCode", null);

            //メール内容
            string mailContent = $"◆お問い合わせ内容：\n\n<ここにお問い合わせ内容をご記入ください。>\n\n※下記情報はお問い合わせの際に必要な情報です。消さないでそのまま送信してください。\n◆OSバージョン：\nDevice: {model}\nOS: Android {version}\n\n◆アプリバージョン：\nApp ver: {appVersion}\n\n◆お客様UID：\n{(isLoggedIn ? _userService.ID : "未ログイン")}\n\n◆自治体名：\n{(isLoggedIn ? cliyName : "未ログイン")}\n\n◆郵便番号：\n{(isLoggedIn ? zipCode : "未ログイン")}\n\n";
            return mailContent;
        }
    }
}
