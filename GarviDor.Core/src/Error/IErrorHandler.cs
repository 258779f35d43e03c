namespace GarviDor.Core.Error
{
    /// <summary>
    /// Error handler hooks. HandleInitializeError covers startup failures, and HandleGeneralError
    /// is the catch-all for other errors.
    /// </summary>
    public interface IErrorHandler
    {
        /// <summary>
        /// アプリケーション初期化時のエラーハンドラ
        /// </summary>
        /// <param name="message"></param>
        void HandleInitializeError(string message);

        /// <summary>
        /// アプリケーションの一般的なエラーハンドラ。
        /// 利用するモジュール側にエラー処理を集約することを考えると、こちらは総称的なエラーなので使わない可能性が高い。
        /// </summary>
        /// <param name="message"></param>
        void HandleGeneralError(string message);
    }
}
