namespace GarviDor.Core.Utils
{
    /// <summary>
    /// アプリケーション設定
    /// </summary>
    public interface ISettings
    {
        // Profile Setting

        /// <summary>
        /// ログインを許可するアカウント LGコード
        /// 複数の場合は「|」で区切る
        /// Default = ""(許可しない)
        /// </summary>
        string LGCode { get; }

        /// <summary>
        /// Municipality name; LGCode above may hold several codes separated by a pipe character.
        /// </summary>
        string LGName { get; }

        /// <summary>
        /// ログインアカウントuID
        /// true = 制限あり; false = 制限なし
        /// NOTE:ボシモベースからロードされた値を無効化することができません
        /// </summary>
        bool LoginAccountUIDEnabled { get; }

        /// <summary>
        /// ログインアカウント会員ID
        /// true = 制限あり; false = 制限なし
        /// NOTE:ボシモベースからロードされた値を無効化することができません
        /// </summary>
        bool LoginAccountLNLNIDEnabled { get; }

        /// <summary>
        /// ログインアカウントLG-ID
        /// true = 制限あり; false = 制限なし
        /// NOTE:ボシモベースからロードされた値を無効化することができません
        /// </summary>
        bool LoginAccountLGIDEnabled { get; }

        /// <summary>
        /// 新規アカウント uIDから取得 
        /// true = 可能; false = 不可能
        /// NOTE:ボシモベースからロードされた値を無効化することができません
        /// </summary>
        bool NewAccountUIDEnabled { get; }

        /// <summary>
        /// 新規アカウント 会員IDから取得
        /// true = 可能; false=不可能
        /// NOTE:ボシモベースからロードされた値を無効化することができません
        /// </summary>
        bool NewAccountLNLNIDEnabled { get; }

        /// <summary>
        /// 新規アカウント LG-IDから取得
        /// true = 可能; false 不可能
        /// NOTE:ボシモベースからロードされた値を無効化することができません
        /// </summary>
        bool NewAccountLGIDEnabled { get; }

        /// <summary>
        /// 子供プロフィールの入力で、性別「わからない」を選択可能
        /// </summary>
        bool ChildProfileInputGenderUnknownAllowed { get; }

        /// <summary>
        /// ユーザプロフィールの入力で、登録したLG(自治体コード)を初期値に設定
        /// </summary>
        bool ProfileInputLGCodeLimitationEnabled { get; }

        /// <summary>
        /// ユーザプロフィールの入力における、初期値に設定する自治体コードを指定
        /// </summary>
        string ProfileInputDefaultLGCode { get; }

        /// <summary>
        /// ユーザプロフィールの入力における、初期値に設定する自治体名を指定
        /// </summary>
        string ProfileInputDefaultLGName { get; }

        /// <summary>
        /// ユーザプロフィールの入力における、初期値に設定する郵便番号を指定
        /// </summary>
        string ProfileInputDefaultZipCode { get; }

        /// <summary>
        /// ユーザプロフィールの入力における、初期値に設定する住所を指定
        /// </summary>
        string ProfileInputDefaultAddress { get; }

        /// <summary>
        /// ユーザプロフィール性別必須入力解除
        /// </summary>
        bool ProfileInputGenderiOSOptionalAllowed { get; }

        /// <summary>
        /// ユーザプロフィール生年月日必須入力解除
        /// </summary>
        bool ProfileInputBirthdayiOSOptionalAllowed { get; }

        /// <summary>
        /// ユーザプロフィール住所必須入力解除 
        /// </summary>
        bool ProfileInputAddressiOSOptionalAllowed { get; }

        /// <summary>
        /// ユーザプロフィールの住所入力で、入力例として表示する郵便番号(iOS)を指定
        /// </summary>
        string ProfileInputZipCodeSample_iOS { get; }

        /// <summary>
        /// ユーザプロフィールの住所入力で、入力例として表示する郵便番号(Android)を指定
        /// </summary>
        string ProfileInputZipCodeSample_Android { get; }

        /// <summary>
        /// ユーザプロフィールの住所入力で、入力例として表示する郵便番号(Android)を非表示にする
        /// </summary>
        string ProfileInputZipCodeHint_Android { get; }

        /// <summary>
        /// ユーザプロフィールの住所入力で、入力例として表示する郵便番号(iOS)を非表示にする
        /// </summary>
        string ProfileInputZipCodeHint_iOS { get; }

        /// <summary>
        /// ユーザプロフィールの住所入力で、入力例として表示する郵便番号(iOS)を非表示にする
        /// </summary>
        bool ProfileInputShowDefaultZipCode_iOS { get; }

        /// <summary>
        /// ユーザプロフィールの住所入力で、入力例として表示する郵便番号(Android)を非表示にする
        /// </summary>
        bool ProfileInputShowDefaultZipCode_Android { get; }

        /// <summary>
        /// Whether the Android profile form allows gender unknown; the next setting is the same for
        /// iOS.
        /// </summary>
        bool ProfileInputGenderUnknownAllowed_Android { get; }

        bool ProfileInputGenderUnknownAllowed_iOS { get; }

        /// <summary>
        /// Notice messages shown on the profile gender and address inputs, set separately per
        /// platform.
        /// </summary>
        string ProfileInputGenderNoticeMessage { get; }

        string ProfileInputGenderNoticeMessage_iOS { get; }

        string ProfileInputAddressNoticeMessage_iOS { get; }

        string ProfileInputAddressNoticeMessage_Android { get; }

        // My Plan setting

        /// <summary>
        /// My Planの表示可否
        /// </summary>
        bool ShowMyPlan { get; }

        /// <summary>
        /// My Plan 生産児の保護者の場合
        /// </summary>
        bool DeliveryGenreSingleParent { get; }

        /// <summary>
        /// My Plan 婚約中or結婚しようとしている
        /// </summary>
        bool DeliveryGenrePregnantWedding { get; }


        /// <summary>
        /// My Plan 特定不能妊婦
        /// </summary>
        bool PregnancyDiagnosisEnabled { get; }

        /// <summary>
        /// 自治体が自由に編集可能な通知文
        /// </summary>
        string VaccineNotificationMessage { get; }

        // 自治体の保健師による訪問をマイプランに登録する機能の起動ボタンの表示可否
        bool MyNurseRegistrationEnabled { get; }

        // 医療機関のメモ機能の表示可否
        bool MedicalInstitutionMemoEnabled { get; }

        /// <summary>
        /// 自治体の公式ページのURLパターン
        /// </summary>
        string[] LGHomePageUrlPatterns { get; }

        /// <summary>
        /// 母子健康手帳PDF出力機能の出力可否
        /// </summary>
        bool VaccinationHistoryPdfOutputEnabled { get; }

        /// <summary>
        /// 身長体重記録票PDF出力機能の出力可否
        /// </summary>
        bool HeightWeightRecordsPdfOutputEnabled { get; }

        /// <summary>
        /// 子供アイコンの設定機能の表示可否
        /// </summary>
        bool ChildIconAndColorChooseEnabled { get; }

        /// <summary>
        /// Opens the FAQ in a browser when true.
        /// </summary>
        bool OpenFAQByBrowser { get; }

        /// <summary>
        /// Whether the sign-in FAQ link is shown.
        /// </summary>
        bool ShowLoginFAQ { get; }

        /// <summary>
        /// Whether the child raising site link is shown.
        /// </summary>
        bool ShowChildRaisingSiteLink { get; }

        /// <summary>
        /// User agent string used when loading the municipality vaccine schedule page.
        /// </summary>
        string LGVaccineScheduleUserAgent { get; }

        string MultiLanguageUserAgent { get; }

        /// <summary>
        /// Push and sign-in names and identifiers set separately for each municipality build.
        /// </summary>
        string PushName { get; }

        string TwitterLoginAppName { get; }

        /// <summary>
        /// Analytics tracking ID.
        /// </summary>
        string GATrackingId { get; }

        /// <summary>
        /// Connection string and hub path for the notification hub.
        /// </summary>
        string NotificationConnectionString { get; }

        string NotificationHubPath { get; }

        /// <summary>
        /// Google sign-in client IDs, one for iOS and one for Android.
        /// </summary>
        string GoogleSignInClientId_iOS { get; }
        string GoogleSignInClientId_Android { get; }

        string FacebookSingInDisplayName { get; }

        /// <summary>
        /// URL scheme the app answers to.
        /// </summary>
        string UrlScheme { get; }

        string NotificationTitle { get; }

        /// <summary>
        /// Paths to the app version file and the notice file.
        /// </summary>
        string AppVersionFilePath { get; }

        string NoticeFilePath { get; }

        /// <summary>
        /// Store download URLs for each platform.
        /// </summary>
        string AppDownloadUrlForiOS { get; }

        string AppDownloadUrlForAndroid { get; }

        /// <summary>
        /// Credentials for the OAuth sign-in providers.
        /// </summary>
        IAuthConfiguration AuthConfiguration { get; }

        /// <summary>
        /// AppCenter secrets for each platform.
        /// </summary>
        string AppCenterSecret_iOS { get; }

        string AppCenterSecret_Android { get; }

        /// <summary>
        /// Whether the title, splash and logo images can be customized.
        /// </summary>
        bool TitleImageCustomizeEnabled { get; }

        bool SplashImageCustomizeEnabled { get; }

        bool LogoImageCustomizeEnabled { get; }

        /// <summary>
        /// Feature switches for the review popup, dynamic links and the tab divider.
        /// </summary>
        bool ReviewpopupEnabled { get; }

        bool DynamicLinkEnable { get; }

        bool ShowMainViewTabDivider { get; }

        /// <summary>
        /// クラッシュストック可否(AppCenter)
        /// </summary>
        bool CrashLogEnabled { get; }

        /// <summary>
        /// 妊婦健診・歯科健診・乳幼児健診記録のPDF出力可否
        /// </summary>
        bool MhExportToPdfOutputEnabled { get; }

        bool DentalExportToPdfOutputEnabled { get; }

        bool IhExportToPdfOutputEnabled { get; }

        /// <summary>
        /// When set, LG codes starting with "14" register like any other code instead of going
        /// through the web profile form.
        /// </summary>
        bool LorrimexDisabled { get; }

        /// <summary>
        /// Whether the expected baby's icon colour can be chosen, and whether the select screen
        /// shows its tab bar.
        /// </summary>
        bool BabyIconAndColorChooseEnabled { get; }

        bool SolneraAppTabBarLinearIsShow { get; }

    }
}
