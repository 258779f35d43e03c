/*
 * Holds string constants, one per view or menu entry. Apart from Home, each value is Japanese text
 * rather than an identifier, so any exact comparison against these constants has to use that same
 * text.
 */
namespace GarviDor.Core.ViewModels
{
    using MvvmCross.Core.ViewModels;

    public class SwitchViewType
    {
        /// <summary>
        /// Home is the only value written in plain ASCII; the other values below are Japanese
        /// strings.
        /// </summary>
        public const string Home = "HOME";
        public const string Login = "ログイン";
        public const string Logout = "ログアウト";
        public const string BrithVideo = "安産ピラティス動画";
        public const string KosotateVideo = "初めての子育て動画";
        public const string MultiLanguage = "外国語をご利用の方";
        public const string FAQ = "よくある質問";
        public const string Calendar = "カレンダー";
        public const string Emergency = "子どもの救急相談";
        public const string ClientSupport = "お客様サポート";
        public const string ChildId = "子どもID";
        public const string Settings = "設定";
        public const string HealthCare = "マイ保健師情報";
        public const string RecommendAll = "出産子育てお役立ち情報";
    }
}
