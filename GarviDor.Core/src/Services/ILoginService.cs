namespace GarviDor.Core.Services
{
    /// <summary>
    /// ログイン情報取得
    /// </summary>
    public interface ILoginService
    {
        /// <summary>
        /// ログイン状態か
        /// </summary>
        /// <returns></returns>
        bool IsLoggedIn();
    }
}
