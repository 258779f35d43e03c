namespace GarviDor.Core.Enums
{
    /// <summary>
    /// リダイレクトURLのタイプ
    /// </summary>
    public enum RedirectUrlType
    {
        /// <summary>
        ///　ブックシェアリングのWeb画面へ移動
        /// </summary>
        BookShareType = 5,

        /// <summary>
        /// ID連携機能
        /// </summary>
        IDCooperationType = 7,
    }
}
