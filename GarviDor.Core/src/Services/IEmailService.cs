namespace GarviDor.Core.Services
{
    /// <summary>
    /// Builds the inquiry email. The subject is the display name plus the inquiry title, and the
    /// body ends with the OS type, OS version, base name and version name.
    /// </summary>
    public interface IEmailService
    {
        /// <summary>
        /// お問い合わせテンプレートメールの件名と本文を作成する
        /// </summary>
        /// <remarks>
        /// 件名:表示名 + 「お問い合わせ」
        /// 本文:以下の通り
        ///---------------------------------------
        ///自由にご入力してください。
        ///
        ///[会員IDまたはuIDを入力してください]
        ///[English:Please enter a member ID or uID]
        ///
        ///[問い合わせ内容を入力してください]
        ///[English:Please enter an inquiry]
        ///
        ///
        ///---------------------------------------
        ///[OS種別、OSのバージョン、ベース名、バージョン名]
        /// </remarks>
        /// <returns>メール本文</returns>
        string CreateEmailTemplate();
    }
}
