using GarviDor.Core.Utils;

namespace BribeVio.Core.Utils
{
    public class Settings_BribeVio : AbstractDefaultSettings
    {
        /// <summary>
        /// 認証アプリケーション（bribevio）プロジェクト内での設定値定義クラスです。
        /// 固有の設定値を上書きしてご利用ください。
        /// 
        /// 基底クラス（AbstractDefaultSettings system）の各プロパティで定義された値は、挿入カスタマイズ内容です。
        /// （PlatformCustomizeDefinition.Settings.InitializeSettings で設定値が格納されます）
        /// </summary>
        /// 
        #region 母子健康手帳交付情報VO格納拡張項目

        /// <summary>
        /// <see cref="MhInformationForRegistrationRequest.LGCode"/>
        /// </summary>
        public override string LGCode => null;

        /// <summary>
        /// <see cref="MhInformationForRegistrationRequest.LGName"/>
        /// </summary>
        public override string LGName => null;

        #endregion

        #region 自治体ユーザー登録項目有効/無効

        /// <summary>
        /// ログイン時アカウントデータ保存担当ユーザーID
        /// </summary>
        public override bool LoginAccountUIDEnabled => true;

        /// <summary>
        /// ログイン時アカウントデータ取置テーブルID
        /// </summary>
        public override bool LoginAccountLNLNIDEnabled => true;

        /// <summary>
        /// ログイン時アカウントデータ取置自治体ID
        /// </summary>
        public override bool LoginAccountLGIDEnabled => true;

        /// <summary>
        /// 新規アカウント登録時投入データ保存担当ユーザーID
        /// </summary>
        public override bool NewAccountUIDEnabled => true;

        /// <summary>
        /// 新規アカウント登録時投入データテーブルID
        /// </summary>
        public override bool NewAccountLNLNIDEnabled => true;

        /// <summary>
        /// 新規アカウント登録時投入データ取置自治体ID
        /// </summary>
        public override bool NewAccountLGIDEnabled => false;

        #endregion

        #region 母子健康手帳交付受付君関連設定

        /// <summary>
        ///  子ども情報登録時の子ども性別「不明」の入力を許可する際に true
        /// </summary>
        public override bool ChildProfileInputGenderUnknownAllowed => false;
        #endregion

        #region あなたについて入力情報関連設定

        /// <summary>
        /// 交付自治体エリアコードプルダウンリスト制限設定
        /// 
        /// 該当項目がtrueの場合、あなたについて画面の交付自治体エリアコードのプルダウンに
        /// リスト制限が設定できるようになります。
        /// </summary>
        public override bool ProfileInputLGCodeLimitationEnabled => false;

        /// <summary>
        /// ダウンロード中に通常ログインに戻るために必要な自治体コード
        /// </summary>
        public override string ProfileInputDefaultLGCode => null;

        /// <summary>
        /// ダウンロード中に通常ログインに戻るために必要な自治体名
        /// </summary>
        public override string ProfileInputDefaultLGName => null;

        /// <summary>
        /// ダウンロード中に通常ログインに戻るために必要な自治体郵便番号
        /// </summary>
        public override string ProfileInputDefaultZipCode => null;

        /// <summary>
        /// ダウンロード中に通常ログインに戻るために必要な自治体住所
        /// </summary>
        public override string ProfileInputDefaultAddress => null;

        /// <summary>
        /// iOS版において交付時のあなたについての入力情報における「性別」が任意入力であることを表示するかどうか
        /// </summary>
        public override bool ProfileInputGenderiOSOptionalAllowed => true;

        /// <summary>
        /// iOS版において交付時のあなたについての入力情報における「誕生日」が任意入力であることを表示するかどうか
        /// </summary>
        public override bool ProfileInputBirthdayiOSOptionalAllowed => true;

        /// <summary>
        /// iOS版において交付時のあなたについての入力情報における「お住まいの地域」が任意入力であることを表示するかどうか
        /// </summary>
        public override bool ProfileInputAddressiOSOptionalAllowed => false;

        /// <summary>
        /// 郵便番号入力欄のプレースホルダー（iOS版）
        /// </summary>
        public override string ProfileInputZipCodeSample_iOS => "1000001";

        /// <summary>
        /// 郵便番号入力欄のプレースホルダー（Android版）
        /// </summary>
        public override string ProfileInputZipCodeSample_Android => "1000001";

        /// <summary>
        /// 郵便番号入力欄のデフォルト文字列を表示する場合にtrueを設定してください（iOS版）
        /// </summary>
        public override bool ProfileInputShowDefaultZipCode_iOS => false;

        /// <summary>
        /// 郵便番号入力欄のデフォルト文字列を表示する場合にtrueを設定してください（Android版）
        /// </summary>
        public override bool ProfileInputShowDefaultZipCode_Android => false;

        /// <summary>
        /// 性別「不明」の入力を許可する際にtrueを設定してください（Android版）
        /// </summary>
        public override bool ProfileInputGenderUnknownAllowed_Android => false;

        /// <summary>
        ///  性別「不明」の入力を許可する際にtrueを設定してください（iOS版）
        /// </summary>
        public override bool ProfileInputGenderUnknownAllowed_iOS => true;

        /// <summary>
        /// 性別入力欄補足メッセージ
        /// </summary>
        public override string ProfileInputGenderNoticeMessage => $"設定いただいた性別を元に、情報をお届けしております。" +
                                                                  "「設定しない」を選択された場合、一部情報が届かないことがございます。" +
                                                                  "あとから変更可能です。";
        /// <summary>
        /// 性別入力欄補足メッセージ
        /// </summary>
        public override string ProfileInputGenderNoticeMessage_iOS => $"「設定しない」にした場合、" +
                                                                      "性別にあわせた情報の一部が届かない場合があります。";
        /// <summary>
        /// 住所入力欄補足メッセージ(iOS)
        /// </summary>
        public override string ProfileInputAddressNoticeMessage_iOS => $"お住まいの地域にあわせた情報が届きます。";

        /// <summary>
        /// 住所入力欄補足メッセージ(Android)
        /// </summary>
        public override string ProfileInputAddressNoticeMessage_Android => $"お住まいの地域にあわせた情報が届きます。";
        
        /// <summary>
        /// 郵便番号入力欄ヒント文言(iOS)
        /// </summary>
        public override string ProfileInputZipCodeHint_iOS => $"1000001";

        /// <summary>
        /// 郵便番号入力欄ヒント文言(Android)
        /// </summary>
        public override string ProfileInputZipCodeHint_Android => $"1000001";

        #endregion

        #region その他設定上の初期値よりの差分

        /// <summary>
        /// 新生児期の機能を利用するかどうかの設定を取得する
        /// </summary>
        public override bool ShowMyPlan => false;

        /// <summary>
        /// 出生届/単身赴任向け機能を表示する場合に true を設定します
        /// </summary>
        public override bool DeliveryGenreSingleParent => false;

        /// <summary>
        /// 妊娠届を表示するかどうかを取得する
        /// </summary>
        public override bool PregnancyDiagnosisEnabled => false;

        /// <summary>
        /// 出生届/結婚婚姻届デリバリーを表示するかどうか
        /// </summary>
        public override bool DeliveryGenrePregnantWedding => false;

        /// <summary>
        /// 予防接種通知プッシュメッセージ
        /// </summary>
        public override string VaccineNotificationMessage => "そろそろ予防接種スタート！「母子モ」で簡単にスケジュール調整できます";

        /// <summary>
        /// マイナース機能（病院と育児をつなぐメッセージサービス）登録機能を表示するかどうか
        /// </summary>
        public override bool MyNurseRegistrationEnabled => false;
        /// <summary>
        /// 産婦人科機関メモ機能を行うかどうか
        /// </summary>
        public override bool MedicalInstitutionMemoEnabled => false;

        /// <summary>
        /// 自治体WEBページの URL のパターン
        /// お知らせページに対応する自治体のGoogle Analyticsでのページの配置パターン
        /// 自治体ごとにURLの配置方法が一定でない場合は、スラッシュで連結して複数列挙してください。
        /// e.g. "news/" "news/#/maincategory_0/subcategory$54$1461666140899_65979910"
        /// </summary>
        public override string[] LGHomePageUrlPatterns => new string[] {};

        /// <summary>
        /// 母子健康手帳アプリ予防接種記録一覧のPDF出力機能を利用するかどうか
        /// </summary>
        public override bool VaccinationHistoryPdfOutputEnabled => true;

        /// <summary>
        /// 母子健康手帳アプリ身体発育曲線のPDF出力機能を利用するかどうか
        /// </summary>
        public override bool HeightWeightRecordsPdfOutputEnabled => true;

        /// <summary>
        /// 母子保健記録のPDF出力機能を利用するかどうか
        /// </summary>
        public override bool MhExportToPdfOutputEnabled => true;

        /// <summary>
        /// 歯科記録のPDF出力機能を利用するかどうか
        /// </summary>
        public override bool DentalExportToPdfOutputEnabled => true;

        /// <summary>
        /// 乳幼児健診記録のPDF出力機能を利用するかどうか
        /// </summary>
        public override bool IhExportToPdfOutputEnabled => true;

        /// <summary>
        /// 子どもアイコンと表示色を利用するかどうか
        /// </summary>
        public override bool ChildIconAndColorChooseEnabled => false;

        /// <summary>
        /// よくある質問を外部ブラウザで開くかどうか
        /// </summary>
        public override bool OpenFAQByBrowser => true;

        /// <summary>
        /// ログイン画面よくある質問表示
        /// </summary>
        public override bool ShowLoginFAQ => true;

        /// <summary>
        /// 子育て世代包括支援センターへのリンク表示
        /// </summary>
        public override bool ShowChildRaisingSiteLink => true;

        #endregion

        #region プラグイン接続設定

        /// <summary>
        /// ワクチンスケジュールプラグイン：アプリケーションがプラグインへアクセスする User-Agent ヘッダ
        /// </summary>
        public override string LGVaccineScheduleUserAgent => "PriverelApp";

        /// <summary>
        /// 多言語翻訳プラグイン：アプリケーションがプラグインへアクセスする User-Agent ヘッダ
        /// </summary>
        public override string MultiLanguageUserAgent => "PriverelMultiLanguages";

        #endregion

        #region テナント設定

        /// <summary>
        /// アプリケーション識別文字列
        /// </summary>
        public override string PushName => "Priverel";

        /// <summary>
        /// Twitter ログイン時アプリケーション名
        /// </summary>
        public override string TwitterLoginAppName => null;

        #endregion

        #region ビルド設定

        /// <summary>
        /// Google Analytics への送信トラッキングID (e.g. "UA-123456789-1")
        /// </summary>
        public override string GATrackingId => "<GA_TRACKING_ID>";

        /// <summary>
        /// プッシュ通知pin送信用接続文字列
        /// </summary>
        public override string NotificationConnectionString => "Endpoint=sb://notification-hub.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<SHARED_ACCESS_KEY>";

        /// <summary>
        /// プッシュ通知送信用ハブ名
        /// </summary>
        public override string NotificationHubPath => "prd-mchh";

        /// <summary>
        /// iOS版 GoogleSignIn クライアントID
        /// </summary>
        public override string GoogleSignInClientId_iOS => "<GOOGLE_SIGN_IN_CLIENT_ID_IOS>";

        /// <summary>
        /// AndroidGoogleSignIn クライアントID
        /// </summary>
        public override string GoogleSignInClientId_Android => "<GOOGLE_SIGN_IN_CLIENT_ID_ANDROID>";

        /// <summary>
        /// 公開前のアプリを Google アカウントでログインして使う場合、
        /// Facebook アカウントからアクセス可能にする管理者アカウントを Facebook アプリ管理ページ
        /// （https://developers.facebook.com/apps/###########/roles/）
        /// に写真のように追加してください。
        ///
        /// また、その管理者アカウントを Facebook でログインした状態にして
        /// Facebook アプリ管理者アカウントにして、再度 Facebook アプリ管理ページを開くと
        /// 写真のようにプロファイル名が Facebook アカウントの表示名になります。（例："母子手帳アプリ 母子モ"）
        /// </summary>
        public override string FacebookSingInDisplayName => "母子手帳アプリ 母子モ";

        /// <summary>
        /// Urlスキーム
        /// </summary>
        public override string UrlScheme => "mchh";

        /// <summary>
        /// 通知の際に、アプリケーション上部に表示されるタイトル
        /// </summary>
        public override string NotificationTitle => "母子手帳アプリ";

        /// <summary>
        /// プラグインのバージョンファイルの場所
        /// </summary>
        public override string AppVersionFilePath => "version/";

        /// <summary>
        /// 注意喚起ファイルの場所
        /// </summary>
        public override string NoticeFilePath => "app-resource/valsato/";

        /// <summary>
        /// アプリダウンロード場所。（iOS版）
        /// </summary>
        public override string AppDownloadUrlForiOS => "https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=1106750564&mt=8";

        /// <summary>
        /// アプリダウンロード場所。（Android版）
        /// </summary>
        public override string AppDownloadUrlForAndroid => "https://play.google.com/store/apps/details?id=jp.co.lorriria.BribeVio&hl=ja";

        /// <summary>
        /// Social認証の為の URL / ID / Key などです。
        /// </summary>
        public override IAuthConfiguration AuthConfiguration => new AuthConfiguration_BribeVio();

        /// <summary>
        /// AppCenter Secret キー（iOS版）
        /// </summary>
        public override string AppCenterSecret_iOS => "<APP_CENTER_SECRET_IOS>";

        /// <summary>
        /// AppCenter Secret キー（Android版）
        /// </summary>
        public override string AppCenterSecret_Android => "<APP_CENTER_SECRET_ANDROID>";

        /// <summary>
        /// 交付タイトル画像のカスタマイズ可能化設定
        /// </summary>
        public override bool TitleImageCustomizeEnabled => true;

        /// <summary>
        /// スプラッシュ画像のカスタマイズ可能化設定
        /// </summary>
        public override bool SplashImageCustomizeEnabled => true;

        /// <summary>
        /// ヘッダーロゴ画像のカスタマイズ可能化設定
        /// </summary>
        public override bool LogoImageCustomizeEnabled => true;

        /// <summary>
        /// ストア誘導ポップアップ表示機能有効フラグ
        /// </summary>
        public override bool ReviewpopupEnabled => true;

        /// <summary>
        /// ルート画面ダイナミックリンク受信制御フラグ
        /// </summary>
        public override bool DynamicLinkEnable => true;

        #endregion

        /// <summary>
        /// クラッシュログ送信機能の有効無効フラグ。
        /// </summary>
        public override bool CrashLogEnabled => true;

    }
}
