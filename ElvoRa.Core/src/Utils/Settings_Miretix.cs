/*
 * Supplies one fixed app configuration by overriding AbstractDefaultSettings with constant values.
 * These cover the local-government code and name, which login and sign-up account types are
 * offered, profile-input defaults and per-platform rules, feature switches, and notification,
 * analytics, store and sign-in settings. Apart from AuthConfiguration, each getter returns a
 * literal, a concatenation of literals, or a value built from LGCode or LGName, so nothing is
 * cached and no state changes. AuthConfiguration hands out a new AuthConfiguration_Miretix holding
 * client credentials, endpoints and redirect URLs for the Facebook, Twitter, Microsoft and UID
 * sign-in flows. ResolveManager registers an instance of this class as the ISettings singleton.
 */
using GarviDor.Core.Utils;

namespace ElvoRa.Core.Utils
{
    /// <summary>
    /// Every member here is an override, so any setting not listed keeps its
    /// AbstractDefaultSettings value.
    /// </summary>
    public class Settings_Miretix : AbstractDefaultSettings
    {
        #region "マルチカネタ処理用"

        /// <summary>
        /// LGCode and LGName feed four derived values below: ProfileInputDefaultLGCode returns
        /// "20218", while ProfileInputDefaultLGName, ProfileInputDefaultAddress and
        /// ProfileInputAddressNoticeMessage_iOS all use LGName, so changing either one here changes
        /// those values too.
        /// </summary>
        public override string LGCode
        {
            get
            {
                return "20218";
            }
        }

        public override string LGName
        {
            get
            {
                return "サンプル市";
            }
        }

        /// <summary>
        /// Of the three login account types, only LNLNID is enabled; the NewAccount flags below
        /// follow the same pattern, so login and sign-up offer the same type.
        /// </summary>
        public override bool LoginAccountUIDEnabled
        {
            get
            {
                return false;
            }
        }

        public override bool LoginAccountLNLNIDEnabled
        {
            get
            {
                return true;
            }
        }

        public override bool LoginAccountLGIDEnabled
        {
            get
            {
                return false;
            }
        }


        public override bool NewAccountUIDEnabled
        {
            get
            {
                return false;
            }
        }

        public override bool NewAccountLNLNIDEnabled
        {
            get
            {
                return true;
            }
        }

        public override bool NewAccountLGIDEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Child profiles may not pick an unknown gender, while the iOS profile input further down
        /// does allow it.
        /// </summary>
        public override bool ChildProfileInputGenderUnknownAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Turns on the LGCode limitation for profile input; the default code and name that follow
        /// return LGCode and LGName themselves, so they cannot drift from them.
        /// </summary>
        public override bool ProfileInputLGCodeLimitationEnabled
        {
            get
            {
                return true;
            }
        }

        public override string ProfileInputDefaultLGCode
        {
            get
            {
                return this.LGCode;
            }
        }

        public override string ProfileInputDefaultLGName
        {
            get
            {
                return this.LGName;
            }
        }

        /// <summary>
        /// The same zip literal is written out five times: here, in both zip samples and in both
        /// zip hints, so each copy has to be edited on its own.
        /// </summary>
        public override string ProfileInputDefaultZipCode
        {
            get
            {
                return "3870000";
            }
        }

        public override string ProfileInputDefaultAddress
        {
            get
            {
                // Prefixes LGName with a fixed prefecture string; with the current LGName this
                // yields "長野県サンプル市".
                return "長野県" + this.LGName; ;
            }
        }

        /// <summary>
        /// These three flags make gender, birthday and address optional on iOS.
        /// </summary>
        public override bool ProfileInputGenderiOSOptionalAllowed
        {
            get
            {
                return true;
            }
        }

        public override bool ProfileInputBirthdayiOSOptionalAllowed
        {
            get
            {
                return true;
            }
        }

        public override bool ProfileInputAddressiOSOptionalAllowed
        {
            get
            {
                return true;
            }
        }


        public override string ProfileInputZipCodeSample_iOS
        {
            get
            {
                return "3870000";
            }
        }

        public override string ProfileInputZipCodeSample_Android
        {
            get
            {
                return "3870000";
            }
        }

        /// <summary>
        /// Neither platform pre-fills ProfileInputDefaultZipCode, even though a default is set
        /// above.
        /// </summary>
        public override bool ProfileInputShowDefaultZipCode_iOS
        {
            get
            {
                return false;
            }
        }

        public override bool ProfileInputShowDefaultZipCode_Android
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// An unknown gender is allowed on iOS but not on Android.
        /// </summary>
        public override bool ProfileInputGenderUnknownAllowed_Android
        {
            get
            {
                return false;
            }
        }


        public override bool ProfileInputGenderUnknownAllowed_iOS
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Both gender notices warn that choosing 「設定しない」 may keep some information from arriving;
        /// the general one also says delivery is based on gender and can be changed later, while
        /// the iOS one is shorter.
        /// </summary>
        public override string ProfileInputGenderNoticeMessage
        {
            get
            {
                return "設定いただいた性別を元に、情報をお届けしております。「設定しない」を選択された場合、一部情報が届かないことがございます。あとから変更可能です。";
            }
        }

        public override string ProfileInputGenderNoticeMessage_iOS
        {
            get
            {
                return "「設定しない」にした場合、性別にあわせた情報の一部が届かない場合があります。";
            }
        }

        /// <summary>
        /// Only the iOS address notice adds that leaving the address blank brings information for
        /// all of LGName, so its text follows LGName; the Android text is a fixed sentence.
        /// </summary>
        public override string ProfileInputAddressNoticeMessage_iOS
        {
            get
            {
                return "お住まいの地域にあわせた情報が届きます。未入力の場合は、" + this.LGName + "全域向けの情報が届きます。";
            }
        }

        public override string ProfileInputAddressNoticeMessage_Android
        {
            get
            {
                return "お住まいの地域にあわせた情報が届きます。";
            }
        }

        public override string ProfileInputZipCodeHint_iOS
        {
            get
            {
                return "3870000";
            }
        }

        public override string ProfileInputZipCodeHint_Android
        {
            get
            {
                return "3870000";
            }
        }

        /// <summary>
        /// MyPlan, the single-parent delivery genre and pregnancy diagnosis are off, while the
        /// pregnancy/wedding delivery genre is on.
        /// </summary>
        public override bool ShowMyPlan
        {
            get
            {
                return false;
            }
        }

        public override bool DeliveryGenreSingleParent
        {
            get
            {
                return false;
            }
        }


        public override bool DeliveryGenrePregnantWedding
        {
            get
            {
                return true;
            }
        }

        public override bool PregnancyDiagnosisEnabled
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// The app name quoted in this message is part of the literal and is not taken from LGName.
        /// </summary>
        public override string VaccineNotificationMessage
        {
            get
            {
                return "そろそろ予防接種スタート！「サンプル」で簡単にスケジュール調整できます";

            }
        }


        /// <summary>
        /// Nurse registration, medical-institution memos, both PDF exports, child icon and colour
        /// choice, opening the FAQ in a browser, the login FAQ and the child-raising site link are
        /// all off in this configuration.
        /// </summary>
        public override bool MyNurseRegistrationEnabled
        {
            get
            {
                return false;
            }
        }


        public override bool MedicalInstitutionMemoEnabled
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Builds a new one-element array on each read, so a caller that changes the array does not
        /// affect later reads; further host patterns go in as extra elements.
        /// </summary>
        public override string[] LGHomePageUrlPatterns
        {
            get
            {
                return new string[]{
                    "www.city.miretix.example",
                };
            }
        }


        public override bool VaccinationHistoryPdfOutputEnabled
        {
            get
            {
                return false;
            }
        }

        public override bool HeightWeightRecordsPdfOutputEnabled
        {
            get
            {
                return false;
            }
        }

        public override bool ChildIconAndColorChooseEnabled
        {
            get
            {
                return false;
            }
        }


        public override bool OpenFAQByBrowser
        {
            get
            {
                return false;
            }
        }


        public override bool ShowLoginFAQ
        {
            get
            {
                return false;
            }
        }


        public override bool ShowChildRaisingSiteLink
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// The two user-agent strings share a prefix; PushName uses the same word capitalised and
        /// TwitterLoginAppName uses it in lower case.
        /// </summary>
        public override string LGVaccineScheduleUserAgent
        {
            get
            {
                return "MiretixKosodateNewApp";
            }
        }


        public override string MultiLanguageUserAgent
        {
            get
            {
                return "MiretixKosodateMultiLanguages";
            }
        }


        public override string PushName
        {
            get
            {
                return "Miretix";
            }
        }


        public override string TwitterLoginAppName
        {
            get
            {
                return "miretix";
            }
        }

        public override bool ReviewpopupEnabled
        {
            get
            {
                return false;
            }
        }

        public override string GATrackingId
        {
            get
            {
                return "YOUR_GA_TRACKING_ID";
            }
        }

        //Azure Notification Hub 接続文字列
        public override string NotificationConnectionString
        {
            get
            {
                // The namespace segment concatenated into the endpoint is the same literal as
                // NotificationHubPath, but the two are separate strings, so editing one leaves the
                // other unchanged; the key name is the listen-only
                // DefaultListenSharedAccessSignature policy.
                return "Endpoint=sb://" + "prd-elvora" + ".servicebus.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_SHARED_ACCESS_KEY";
            }
        }

        //Azure Notification Hub 名称
        public override string NotificationHubPath
        {
            get
            {
                return "prd-elvora";
            }
        }

        /// <summary>
        /// Google sign-in uses a separate client ID per platform, each ending in
        /// .apps.googleusercontent.com.
        /// </summary>
        public override string GoogleSignInClientId_iOS
        {
            get
            {
                return "YOUR_GOOGLE_CLIENT_ID_IOS.apps.googleusercontent.com";
            }
        }

        public override string GoogleSignInClientId_Android
        {
            get
            {
                return "YOUR_GOOGLE_CLIENT_ID_ANDROID.apps.googleusercontent.com";
            }
        }

        /// <summary>
        /// The Facebook display name and NotificationTitle are the same literal, held separately.
        /// </summary>
        public override string FacebookSingInDisplayName
        {
            get
            {
                return "サンプル市子育て応援アプリ";
            }
        }

        public override string UrlScheme
        {
            get
            {
                return "elvora";
            }
        }


        public override string NotificationTitle
        {
            get
            {
                return "サンプル市子育て応援アプリ";
            }
        }

        /// <summary>
        /// Both resource paths are relative and end in '/'; the version path sits in its own
        /// folder, while notices sit under app-resource/miretix.
        /// </summary>
        public override string AppVersionFilePath
        {
            get
            {
                return "miretix-version/";
            }
        }

        public override string NoticeFilePath
        {
            get
            {
                return "app-resource/miretix/";
            }
        }

        public override string AppDownloadUrlForiOS
        {
            get
            {
                return "https://apps.apple.com/jp/app/example-app/id0000000000?mt=8";
            }
        }

        public override string AppDownloadUrlForAndroid
        {
            get
            {
                return "https://play.google.com/store/apps/details?id=com.example.app&hl=ja";
            }
        }

        /// <summary>
        /// App Center takes one app secret per platform, so the iOS and Android values are
        /// separate.
        /// </summary>
        public override string AppCenterSecret_iOS
        {
            get
            {
                return "YOUR_APPCENTER_SECRET_IOS";
            }
        }

        public override string AppCenterSecret_Android
        {
            get
            {
                return "YOUR_APPCENTER_SECRET_ANDROID";
            }
        }


        /// <summary>
        /// Returns a new AuthConfiguration_Miretix on every read; since its members are constants,
        /// separate instances return the same values.
        /// </summary>
        public override IAuthConfiguration AuthConfiguration
        {
            get
            {
                return new AuthConfiguration_Miretix();
            }
        }

        #endregion
    }

    /// <summary>
    /// Groups OAuth settings by provider through name suffixes: _FACEBOOK, _TWEET for Twitter,
    /// _MICROSOFT and _UID. The Facebook redirect, the Twitter callback and the Microsoft and UID
    /// redirects all point at the same callback page, so a change to that page's address must be
    /// made in four places.
    /// </summary>
    public class AuthConfiguration_Miretix : IAuthConfiguration
    {

        public string CLIENT_ID_FACEBOOK
        {
            get
            {
                return "YOUR_FACEBOOK_CLIENT_ID";
            }
        }

        public string CLIENT_SECRET_FACEBOOK
        {
            get
            {
                return "YOUR_FACEBOOK_CLIENT_SECRET";
            }
        }

        public string SCOPE_FACEBOOK
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Facebook sign-in goes through the mobile-site OAuth dialog endpoint.
        /// </summary>
        public string AUTHORIZE_URL_FACEBOOK
        {
            get
            {
                return "https://m.facebook.com/dialog/oauth/";
            }
        }

        public string REDIRECT_URL_FACEBOOK
        {
            get
            {
                return "https://app.example/AppOAuthCallback.html";
            }
        }

        /// <summary>
        /// Twitter uses OAuth 1.0a: the consumer key and secret sign the request-token call, the
        /// user approves at the authorize URL, and the approved request token is exchanged at the
        /// access-token URL, with CALLBACK_URL_TWEET as the return address.
        /// </summary>
        public string CONSUMER_KEY_TWEET
        {
            get
            {
                return "YOUR_TWITTER_CONSUMER_KEY";
            }
        }

        public string CONSUMER_SECRET_TWEET
        {
            get
            {
                return "YOUR_TWITTER_CONSUMER_SECRET";
            }
        }

        public string ACCESS_TOKEN_URL_TWEET
        {
            get
            {
                return "https://api.twitter.com/oauth/access_token";
            }
        }

        public string AUTHORIZE_URL_TWEET
        {
            get
            {
                return "https://api.twitter.com/oauth/authorize";
            }
        }

        public string REQUEST_TOKEN_URL_TWEET
        {
            get
            {
                return "https://api.twitter.com/oauth/request_token";
            }
        }

        public string CALLBACK_URL_TWEET
        {
            get
            {
                return "https://app.example/AppOAuthCallback.html";
            }
        }

        public string APP_ID_MICROSOFT
        {
            get
            {
                return "YOUR_MICROSOFT_APP_ID";
            }
        }

        public string APP_SECRET_MICROSOFT
        {
            get
            {
                return "YOUR_MICROSOFT_APP_SECRET";
            }
        }

        public string REDIRECT_URL_MICROSOFT
        {
            get
            {
                return "https://app.example/AppOAuthCallback.html";
            }
        }

        /// <summary>
        /// Requests the Microsoft Graph user.read permission through the v2.0 endpoints on the
        /// common tenant, which accepts both work or school and personal Microsoft accounts.
        /// </summary>
        public string Scope_MICROSOFT
        {
            get
            {
                return "user.read";
            }
        }

        public string AUTHORIZE_URL_MICROSOFT
        {
            get
            {
                return "https://login.microsoftonline.com/common/oauth2/V2.0/authorize";
            }
        }

        public string ACCESS_TOKEN_URL_MICROSOFT
        {
            get
            {
                return "https://login.microsoftonline.com/common/oauth2/V2.0/token";
            }
        }

        public string APP_ID_UID
        {
            get
            {
                return "YOUR_UID_APP_ID";
            }
        }
        
        public string APP_SECRET_UID
        {
            get
            {
                return "YOUR_UID_APP_SECRET";
            }
        }

        public string REDIRECT_URL_UID
        {
            get
            {
                return "https://app.example/AppOAuthCallback.html";
            }
        }
        /// <summary>
        /// UID sign-in is OpenID Connect, so the openid scope is required: the user is sent to the
        /// authorize endpoint, and the result is exchanged at the token endpoint using APP_ID_UID
        /// and APP_SECRET_UID.
        /// </summary>
        public string Scope_UID
        {
            get
            {
                return "openid";
            }
        }

        public string AUTHORIZE_URL_UID
        {
            get
            {
                return "https://accounts.uidcenter.org/oidc/authorize";
            }
        }

        public string ACCESS_TOKEN_URL_UID
        {
            get
            {
                return "https://accounts.uidcenter.org/oidc/token";
            }
        }

    }
}
