namespace GarviDor.Core.Utils
{
    /// <summary>
    /// 機密データ取得
    /// </summary>
    public interface ISecretDataUtil
    {
        /// <summary>
        /// 実行時に機密データをセット
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="value"></param>
        void Set(string keyName, string value);

        /// <summary>
        /// 実行時に機密データを取得
        /// </summary>
        /// <param name="keyName"></param>
        /// <returns></returns>
        string Get(string keyName);

        /// <summary>
        /// 実行時に機密データを削除
        /// </summary>
        /// <param name="keyName"></param>
        void Remove(string keyName);
    }
}
