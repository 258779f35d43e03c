/*
 * Gathers the app's shared string constants in one class. These include keys for the settings and
 * secret stores, cookie names, local image file names, page addresses and relative paths, and
 * string.Format templates with numbered slots. Others are query fragments and schemes matched
 * against web-view URLs, and JavaScript run inside web views. Many addresses are
 * ApplicationBaseURL plus a relative path; as constants they are joined at compile time, so
 * changing the base address changes all of them on rebuild. A few members are static fields
 * instead, and two of them copy user-agent strings from SettingsManager when the class is first
 * initialized.
 */
using System.Collections.Generic;
using Acr.Settings;
using GarviDor.Core.Models;
using GarviDor.Core.Utils;
namespace GarviDor.Core.ViewModels
{
	public class ValsatoDefine
	{
		// setting ServiceKey
		public const string SettingServiceKey_PlatformName = "SettingServiceKey_PlatformName";
		/// <summary>
		/// The stored string, not the member name, is the key, and the two often differ: this
		/// member saves under WithinScheduler. Changing a value makes entries already saved under
		/// the old string unreachable.
		/// </summary>
		public const string SettingServiceKey_WithinScheduler = "WithinScheduler";
		public const string SettingServiceKey_BookSharingCode = "BookSharingCode";
		public const string SettingServiceKey_EventUrl = "EventUrl";
        public const string SettingServiceKey_IkedashiCloseComfirm = "IkedashiCloseComfirm";
        //Sharing
        public const string SeverSharingUrl = "sharingmessenger/k/";
        //Common
        public const string SettingServiceKey_LGCode = "LGCode";
		/// <summary>
		/// Two members with the same key text would read and write the same stored entry; within
		/// this group every value differs.
		/// </summary>
		public const string SettingServiceKey_ZipCode = "ZipCode";
		public const string SettingServiceKey_LGTitle = "LGTitle";
		public const string SettingServiceKey_CityName = "CityName";
		/// <summary>
		/// This is a static readonly field rather than a const, so referencing code reads it at run
		/// time instead of copying the literal. It also cannot be used where a constant is
		/// required, such as a case label.
		/// </summary>
		public static readonly string SettingServiceKey_CityCount = "CityCount";
		public const string SettingServiceKey_FetusDimension = "FetusDimension";
		public const string SettingServiceKey_ChildDimension = "ChildDimension";
		public const string SettingServiceKey_AccessToken = "AccessToken";
		public const string SettingServiceKey_AccessTokenForWEB = "AccessTokenForWEB";
		public const string SettingServiceKey_SessionIDForWEB = "SessionIDForWEB";
		/// <summary>
		/// The access token, web access token and web session ID each have a SettingServiceKey_ key
		/// and a SecretData_ key with different strings, so the two stores keep separate entries
		/// for the same token.
		/// </summary>
		public const string SecretData_AccessToken = "SecretData_AccessToken";
		public const string SecretData_AccessTokenForWEB = "SecretData_AccessTokenForWEB";
		public const string SecretData_SessionIDForWEB = "SecretData_SessionIDForWEB";
		public const string CreateGuest_GuestKey = "CreateGuest_GuestKey";
		public const string SecretData_AppleUserID = "SecretData_AppleUserID";
		public const string SettingServiceKey_DataSyncSucceed = "SettingServiceKey_DataSyncSucceed";
		public const string SettingServiceKey_UserID = "SettingServiceKey_UserID";
		public const string SettingServiceKey_IsMyMeByoRegistered = "SettingServiceKey_IsMyMeByoRegistered";
		public const string SettingServiceKey_IsDefaultTitle = "SettingServiceKey_IsDefaultTitle";
		public const string SettingServiceKey_IsTelbeDexShiIDLogin = "SettingServiceKey_IsTelbeDexShiIDLogin";
		//Cookie name
		public const string CookieName_AccessTokenForWEB = "AccessToken";
		/// <summary>
		/// Cookie names are kept apart from the store keys. The access-token cookie name has the
		/// same text as SettingServiceKey_AccessToken, so only the member used shows which store is
		/// meant.
		/// </summary>
		public const string CookieName_SessionIDForWEB = "session_id";
		/// <summary>
		/// Setting for check user is webuser or not.
		/// </summary>
		public const string SettingServiceKey_IsWebUser = "SettingServiceKey_IsWebUser";
		///Push通知を受け取ったかどうかを判断するFlag
		public const string SettingServiceKey_AppKilledWhenReceivedNotification = "SettingFlag_AppKilledWhenReceivedNotification";
		/// <summary>
		/// The preceding member's stored key begins with SettingFlag_ rather than the
		/// SettingServiceKey_ prefix of its name, while this one matches its name.
		/// </summary>
		public const string SettingServiceKey_AppBackgroundWhenReceivedNotification = "SettingServiceKey_AppBackgroundWhenReceivedNotification";
		/// <summary>
		/// Setting for Getting LoginType.
		/// </summary>
		public const string SettingServiceKey_LoginType = "LoginType";
		/// <summary>
		/// BaseValsatoViewModel.RemoveOldLoginType deletes the entry under this key from local
		/// settings, while the LoginType entry above is left as it is.
		/// </summary>
		public const string SettingServiceKey_OldLoginType = "OldLoginType";
		/// <summary>
		/// Setting for Getting Cooperation URL.
		/// </summary>
		public const string SettingServiceKey_SaveCooperationListKey = "SaveCooperationListKey";
		public const string SettingServiceKey_IsVaccineLocalPushEnabled = "SettingServiceKey_IsVaccineLocalPushEnabled";
		public const string SettingServiceKey_HasJiimoServicePermission = "SettingServiceKey_HasJiimoServicePermission";
		public const string SettingServiceKey_IsShowSelviroLineLink = "SettingServiceKey_IsShowSelviroLineLink";
		public const string SettingServiceKey_TitleImgUrl = "SettingServiceKey_TitleImgUrl";
		public const string SettingServiceKey_CommonTitleImgUrl = "SettingServiceKey_CommonTitleImgUrl";
		public const string SettingServiceKey_IsCommonTitleImage = "SettingServiceKey_IsCommonTitleImage";
		public const string SettingServiceKey_IsShowByPriverel = "SettingServiceKey_IsShowByPriverel";
		public const string SettingServiceKey_LogoImgUrl = "SettingServiceKey_LogoImgUrl";
		public const string SettingServiceKey_SplashImgUrl = "SettingServiceKey_SplashImgUrl";
		public const string SettingServiceKey_MultiLanguageCookie = "SettingServiceKey_MultiLanguageCookie";
		//Twitter Announce
		public const string IsTwitterDialogShowedKey = "IsTwitterDialogShowedKey";
		public const string IsGuestMessageShowedKey = "IsGuestMessageShowedKey";
		//Deactivate Dialog
		public const string GuestAccountDialogShowedTimeKey = "GuestAccountDialogShowedTimeKey";
		public const string GuestAccountDialogShowedKey = "GuestAccountDialogShowedKey";
		//Kokuchi Page Showed
		public const string KokuchipageShowedTimeKey = "KokuchipageShowedTimeKey";
		public const string IsFromNewAccountKey = "IsFromNewAccountKey";
		//user genre
		public const string IsShowUserGenreKey = "IsShowUserGenreKey";
		// Title Image Name
		public const string TitleImgFileName = "TitleImage";
		/// <summary>
		/// File names have no extension. The preceding TitleImage is a prefix of this one, so a
		/// StartsWith check on TitleImage also matches the common file name.
		/// </summary>
		public const string CommonTitleImgFileName = "TitleImage_Common";
		public const string LogoImgFileName = "LogoImage";
		public const string SplashImgFileName = "SplashImage";
		//For Member data
		public const string MemberIsFirstLoginKey = "MemberIsFirstLoginKey";
		public const string MemberFirstLoginTimeKey = "MemberFirstLoginTimeKey";
		// schedule suitable date
		public const string SUITABLEDATE_ONEYEARLATER_PREF = "1歳になったら";
		/// <summary>
		/// The preceding value is a prefix of this one, so a StartsWith test against
		/// SUITABLEDATE_ONEYEARLATER_PREF matches both texts, while an equality test tells them
		/// apart.
		/// </summary>
		public const string SUITABLEDATE_ONEYEARLATER = "1歳になったら早めに";
		// besomp url
		public const string AppCode = "TOPICAuthorizeAPP";
		//Push notification
		public const string DataSyncMsg = "";
		//Jiimo
		public const string JiimoOnlineReservationTitle = "オンライン予約";
		public const string MainViewSelectedChildId = "SelectedChildId";
		public const string ForeignSupportURL = "https://www.handbook.example/";
		public const string CopyRightURL = "http://www.maker.example/";
		/// <summary>
		/// A relative path with no scheme or host, so it has to be resolved against some base
		/// before a web view can load it.
		/// </summary>
		public const string ErrorHtmlURL = "Html/page-error.html";
		public const string MultiLanguageIIdHeaderName = "InstanceId";
		public const string FirebaseInstanceIdForIos = "FirebaseInstanceIdForIos";
		public const string UsefulInformationRead = "UsefulInformationRead";
		public const string UsefulInformationContent = "UsefulInformationContent";

		/// <summary>
		/// base page URL 
		/// </summary>
		public const string TopUrl = "top";
		/// <summary>
		/// Absolute page addresses. The ones below with {0} or {1} are templates for string.Format,
		/// and a call that passes fewer arguments than the highest slot needs throws
		/// FormatException.
		/// </summary>
		public const string CityInformationUrl = "https://www.handbook.example/top/cityinformations";
		public const string DiaryUrl = "https://www.handbook.example/top/diary";
		public const string FetusMessage = "https://www.handbook.example/fetus/index/{0}";
		/// <summary>
		/// For example, string.Format(InfantUrl, 42) yields the base address followed by
		/// infant/index/42.
		/// </summary>
		public const string InfantUrl = "https://www.handbook.example/infant/index/{0}";
		#region　※共通項目
		// 行事・お祝い
		public const string AnniversaryUrl = "https://www.handbook.example/Anniversary/list/{0}";
		// 母子手帳記録
		public const string MaternitygraphUrl = "https://www.handbook.example/maternitygraph/Input/{0}";
		public const string FetusgraphUrl = "https://www.handbook.example/fetusgraph/Input/{0}";
		public const string DentalUrl = "https://www.handbook.example/dental/list/{0}";
		// 成長記録
		public const string InfantgraphUrl = "https://www.handbook.example/infantgraph/Input/{0}";
		// 妊婦健康診査
		public const string MhUrl = "https://www.handbook.example/mh/list/{0}";
		public const string IhUrl = "https://www.handbook.example/ih/list/{0}";
		// 出生登録
		public const string BirthRegisterUrl = "https://www.handbook.example/birthregister/input/{0}";
		// 出産・退院情報
		public const string BirthUrl = "https://www.handbook.example/birth/index/{0}";
		// おすすめに寄せられた記事一覧ページ。HOME画面の【共通項目】に入れるわけではない。
		public const string RecommendNoLoggedIn = "https://www.handbook.example/Sidereader/RecommendFetusall";
		/// <summary>
		/// Here the ID goes into a query parameter. string.Format inserts it as is, so an ID with
		/// reserved URL characters must be escaped before formatting.
		/// </summary>
		public const string RecommendFetus = "https://www.handbook.example/Sidereader/RecommendFetus?fetusID={0}";
		public const string RecommendChild = "https://www.handbook.example/Sidereader/RecommendChild?childID={0}";

		#endregion

		/// <summary>
		/// Relative paths with no leading slash, meant to follow ApplicationBaseURL, which ends
		/// with one; ShouldGotoMainView builds its prefix checks this way from the two dashboard
		/// paths.
		/// </summary>
		public const string HomeUrl = "home/index";
		public const string HomeHasFetusUrl = "fetusdashboard/index";
		public const string HomeHasChildUrl = "infantdashboard/index";
		public const string LoginUrl = "login";
		public const string LoginNextUrl = "https://www.handbook.example/login/next";
		public const string LogoutUrl = "logout";
		public const string UnregisterUrl = "profiledeleter/fin";
		/// <summary>
		/// Begins with an ampersand, so it only forms a valid query when appended to a URL that
		/// already has a query part.
		/// </summary>
		public const string AdvertisingUrl = "&valsato_advertising_link=true";
		//domain for cookie
        public const string GoogleDomain = "google.com";
        /// <summary>
        /// Bare host names with no scheme or path.
        /// </summary>
        public const string FacebookDomain = "facebook.com";
        //google login parameter
        public const string GoogleOauth = "oauth";
        /// <summary>
        /// Has the same value as GoogleOauth, so a check against either constant also matches the
        /// other provider's URLs.
        /// </summary>
        public const string FacebookOauth = "oauth";
        /// <summary>
        /// The callback paths end in token=, so the token value goes straight after them.
        /// </summary>
        public const string GoogleSignInCallbackUrl = "/Login/GoogleLoginForApp?token=";
		public const string FacebookSignInCallbackUrl = "Login/FacebookLoginForApp?token=";
		public const string TelbedexIdUrl = "TelbedexId/Login";
		public const string WebTelbedexIdUrl = "Login/TelbedexId";
		public const string ProfileRegisterUrl = "Profileregister/Input";
		public const string ProfileRegisterFinishUrl = "Profileregister/Fin";
		public const string MailAddressLoginUrl = "OriginalId/Login";
		public const string MailAddressNewAccountUrl = "OriginalId/Register";
		public const string NotUseMailAddressUrl = "OriginalId/GuideRegistered";
		public const string MailAddressCodeUrl = "OriginalId/ConfirmSignUp";
		public const string MailAddressNewFinishUrl = "OriginalId/RegisterFin";
		public const string UidLoginForAppUrl = "login/UidLoginForApp";
		public const string ProfileDeleteUrl = "https://www.handbook.example/profiledeleter/input";
		public const string IkedashiCloseConfirmUrl = "https://www.handbook.example/Information/ReconfirmRaltetorTerms";
		public const string TwitterRegisterCloseUrl = "https://www.handbook.example/Error/TwitterRegisterClose";
		/// <summary>
		/// Constants can use ApplicationBaseURL although it is declared further down, since const
		/// order within a class does not matter without a cycle; the compiler folds each
		/// concatenation into one literal.
		/// </summary>
		public const string MailCooperationUrl = ApplicationBaseURL + "OriginalId/Register?isIDCooperation=true";
		public const string UIDCooperationUrl = ApplicationBaseURL + "login/UidCooperationForApp";
		public const string TelbedexCooperationUrl = ApplicationBaseURL + "TelbedexId/Login?isidcooperation=true";
		/// <summary>
		/// Like AdvertisingUrl, it starts with an ampersand, so it belongs after an existing query.
		/// </summary>
		public const string LNLNCooperationUrl = "&state=isidcooperation=True";
		/// <summary>
		/// Ends with isSuccess=, so a result value is appended after it.
		/// </summary>
		public const string WebIDCooperationUrl = ApplicationBaseURL + "IDCooperationSetting?isSuccess=";
		public const string MultiLanguageGoogelCallbackCooperationUrl = ApplicationBaseURL + "Login/GoogleCooperationForApp?token=";
		public const string MultiLanguageFacebookCallbackCooperationUrl = ApplicationBaseURL + "login/FacebookCooperationForApp?token=";
		public const string MultiLanguageIDCooperationUrl = ApplicationBaseURL + "login/IDCooperation";
		public const string MultiLanguageLoginUrl = ApplicationBaseURL + "login/ExternalLogin";
		/// <summary>
		/// This field and the next are static but not readonly. Each copies its SettingsManager
		/// value once when the class's static fields are initialized, so a later change in the
		/// settings is not seen unless the field is reassigned.
		/// </summary>
		public static string MultiLanguageUserAgent = SettingsManager.Settings.MultiLanguageUserAgent;
		public static string LGVaccineScheduleUserAgent = SettingsManager.Settings.LGVaccineScheduleUserAgent;
		public const string WebIDCooperationUrlForWeb = ApplicationBaseURL + "IDCooperationSetting";
		public const string MultiLanguageAppleIDCooperationUrl = ApplicationBaseURL + "login/signinapple";
		public const string PassWordForgotUrl = "https://id.prefecture.example/personal/account/password/index?sid=SVC000000000016";
		public const string InformationUrl = "http://www.prefecture.example/cnt/f532715/p1118903.html";
		/// <summary>
		/// Ends in a # fragment, so any query or path appended to it would become part of that
		/// fragment.
		/// </summary>
		public const string UniteSettingUrl = ApplicationBaseURL + "Profile#MyMeByoChild";
		public const string ParentingMethodUrl = "http://www.prefecture.example/cnt/f532715/p1087015.html";
		public const string MymebyoUrl = "https://www.wellness.example";
		public const string MymebyoLoginUrl = "http://203.0.113.10";
		public const string StartVaccineSchedulerUrl = ApplicationBaseURL + "Infantdashboard/StartVaccineScheduler/{0}";
		public const string InputNextScheduleUrl = ApplicationBaseURL + "vaccinationschedule/NextSchedule/{0}";
		public const string ListVaccinationRecordUrl = ApplicationBaseURL + "VaccinationRecord/List/{0}";
		public const string IndexVaccinationScheduleUrl = ApplicationBaseURL + "vaccinationschedule/Index/{0}";
		public const string MorbidityHistoryUrl = ApplicationBaseURL + "MorbidityHistory/Index/{0}";
		public const string SetCareDoctorUrl = ApplicationBaseURL + "primarycaredoctor/confirm/{0}";
		/// <summary>
		/// Needs two arguments, which fill the two path segments in order.
		/// </summary>
		public const string DoctorDetailUrl = ApplicationBaseURL + "hospital/detail/{0}/{1}";
		public const string HospitalListlUrl = ApplicationBaseURL + "hospital/Index/{0}";
		public const string HospitalAgencyReservationTopViewUrl = ApplicationBaseURL + "HospitalAgencyReservation/List/{0}";
		public const string OnLineReservationUrl = ApplicationBaseURL + "OnlineReservation/VaccinationScheduleResolver/{0}";
		public const string HospitalReservationCancelUrl = ApplicationBaseURL + "HospitalReservation/Cancel/{0}";
		public const string HospitalInformationUrl = ApplicationBaseURL + "HospitalInformation/List";
		public const string InfantMedicalExaminationDetailUrl = ApplicationBaseURL + "InfantMedicalExamination/Detail/{0}/{1}";
		/// <summary>
		/// Needs three arguments; the third becomes the id query value. It and
		/// MaternityExaminationEditUrl carry isBack=True, the same text as BackKey, so a
		/// Contains(BackKey) check matches pages opened through them.
		/// </summary>
		public const string MaternityExaminationScheduleEditUrl = ApplicationBaseURL + "MhSchedule/Edit/{0}/{1}?id={2}&isBack=True";
		public const string MaternityExaminationScheduleHospitalUrl = ApplicationBaseURL + "MhSchedule/HospitalDetail/{0}/{1}";
		public const string MaternityExaminationEditUrl = ApplicationBaseURL + "mh/Detail/{0}?fetusId={1}&isFromLG=False&isBack=True";
		/// <summary>
		/// Ends with a slash and has no slot, so an ID is appended rather than formatted in.
		/// </summary>
		public const string MaternityExaminationListUrl = ApplicationBaseURL + "mh/list/";
		public const string MaternityExaminationRecordListUrl = ApplicationBaseURL + "Mh/RecordList";
		public const string EventDetailUrl = ApplicationBaseURL + "EventReservation/Detail?scheduleId={0}";
		public const string VaccineSelectionUrl = ApplicationBaseURL + "vaccineSelection/Input/{0}";
		public const string CompleteVaccinationScheduleUrl = ApplicationBaseURL + "vaccinationRecord/Input/{0}";
		public const string InfantDashboardUrl = ApplicationBaseURL + "vaccinationManage/index";
		public const string VaccinationRecordListUrl = ApplicationBaseURL + "VaccinationRecord/List";
		public const string VaccinationscheduleUrl = ApplicationBaseURL + "vaccinationschedule/Index";
		public const string VaccineManageUrl = ApplicationBaseURL + "VaccinationManage/List/{0}";
		public const string PushNewsUrl = ApplicationBaseURL + "localnews/article/{0}";
		public const string PushQuestionnaireUrl = ApplicationBaseURL + "Survey/Input/{0}";
		public const string BrithVideoUrl = ApplicationBaseURL + "VideoSupport/Pilates";
		public const string KosotateVideoUrl = ApplicationBaseURL + "VideoSupport/BabyFoodBath";
		public const string TalkingUrl = ApplicationBaseURL + "UsefulInfo/EmergencyConsultation";
		public const string AlneniaTalkingUrl = ApplicationBaseURL + "UsefulInfo/Alnenia";
		public const string ChildIDUrl = ApplicationBaseURL + "Jiimoregister/List";
		public const string PrivacyProtectUrl = "http://www.maker.example/?page_id=17";
		public const string FAQUrl = "http://faq.maker.example/category/show/2565?site_domain=bosimofaq002";
		public const string LoginFAQUrl = "http://faq.maker.example/category/show/2574?site_domain=bosimofaq002";
		public const string OkwaveDomain = "faq.maker.example";
        public const string ZenleroGuideUrl = "https://www.childcare.city.example/ChildState/Detail/{0}";
        public const string RecommendAllUrl = ApplicationBaseURL + "Sidereader/RecommendAll";

        public const string ErrorUrl = ApplicationBaseURL + "error";
		#region 共有メッセージ
		/// <summary>
		/// SharingUrl and the relative SeverSharingUrl point at different sharingmessenger paths,
		/// receive/ versus k/, and only SharingUrl carries the base address.
		/// </summary>
		public const string SharingUrl = ApplicationBaseURL + "sharingmessenger/receive/";
		#endregion
		//privacy url
		public const string PrivacytUrl = "http://www.maker.example/privacy/";
		#region JavaScript URL
		/// <summary>
		/// These are markers looked for in URLs rather than addresses: the first three are query
		/// pairs, and the NOTICE_ values are schemes or names.
		/// </summary>
		public const string GoApp = "GoApp=True";
		public const string BackKey = "isBack=True";
		public const string ForwardKey = "isForward=True";
		/// <summary>
		/// Ends with a colon. Since noticeclose: does not start with notice:, a StartsWith check on
		/// NOTICE_SCHEME does not catch close links.
		/// </summary>
		public const string NOTICE_SCHEME = "notice:";
		public const string NOTICE_CLOSE_SCHEME = "noticeclose:";
		public const string NOTICE_IDCOOPERATION = "noticeIDCooperation";
		public const string NOTICE_IDCOOPERATION_CANCEL = "noticeIDLinkCancel";
		#endregion
		public const string DOCOMO_SETTINGS = "https://www.nttdocomo.co.jp/mydocomo/settings/sp_mode/index.html";
		public const string AU_TROUBLE = "https://www.au.com/support/service/mobile/trouble/mail/email/filter/detail/domain/";
        public const string SOFTBANK_SUPPORT = "https://www.softbank.jp/mobile/support/mail/antispam/mms/whiteblack/";

        public const string SelviroLINEUrl = "https://line.me/R/ti/p/%40cityaccount";
        /// <summary>
        /// Ends with a slash, which the relative parts joined to it rely on; for example,
        /// UniteSettingUrl needs no separator before Profile.
        /// </summary>
        public const string ApplicationBaseURL = "https://www.handbook.example/";
        public const string AppleIDAuthenticateUrl = "https://appleid.apple.com/";
        public const string UserAgent_Keyword_AppleIDCooperation = "AppleIDCooperation";
        public const string LunaIDLoginClientID = "";
        public const string LunaIdLoginUrl = "https://auth.lnln.jp/web/authenticate?response_type=code&scope=LNLNLINK&client_id=YOUR_CLIENT_ID&provider_type=5";
		public const string MyMeByoSettingUrl = "https://id.prefecture.example/common_service/user/authorize";
		public const string UniteSettingUserLoginUrl = "https://id.prefecture.example/common_service/user/login";
		public const string JiimoOnlineReservationUrl = "https://www.jiimo.biz";
		/// <summary>
		/// A javascript: URL that runs at once in the loaded page and needs jQuery ($) and a
		/// window.FocusChange object there. It gathers visible text, textarea and password inputs
		/// into window.focuslist and reports the count through SetFocusTotalCount. On each click it
		/// finds the field's position and passes it to InputTouch; with three fields the count is
		/// 3, and a click on the second reports 1.
		/// </summary>
		public const string InitFocusChangeWebviewJSForAndroid = "javascript:( function () { window.focuslist = $(\":text:visible,textarea:visible,:password:visible\");window.focusIndex = 0;for(var i =0;i<focuslist.length && focuslist[i];i++){$(focuslist[i]).click(function () { for (var a = 0; a < focuslist.length && focuslist[a]; a++) {if ($(this)[0] == $(focuslist[a])[0]) {window.FocusChange.InputTouch(a);}}});}window.FocusChange.SetFocusTotalCount(focuslist.length);} ) ()";

		/// <summary>
		/// Dispatches a resize event so the page's resize listeners run again.
		/// </summary>
		public const string MapJSForAndroid = "javascript: window.dispatchEvent(new Event('resize'));";

		/// <summary>
		/// Static readonly contact strings rather than constants, so code outside the assembly
		/// reads them at run time.
		/// </summary>
		public static readonly string HealthCareTele = "000-000-0000";
		public static readonly string HealthCareMail = "health@city.example";
		/// <summary>
		/// Holds a host name without a scheme; since it is static and not readonly, it can be
		/// reassigned at run time.
		/// </summary>
		public static string PortalCityTelbedexUrl = "portal.city.example";
		public static readonly string HighCharExporttUrl = "https://export.highcharts.com";
		/// <summary>
		/// Paths of the DX links (priverel-dx-custom-app scheme) that open the QR scanner.
		/// </summary>
		public static readonly string[] QRCodeScanURLs = { "/ScanChild/", "/ScanMedicalInst/" };
	}
}
