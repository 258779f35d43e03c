using MvvmCross;
using GarviDor.Core.Utils;
using BribeVio.Core.Utils;

namespace BribeVio.Core
{
    /// <summary>
    /// Registers one Settings_BribeVio instance as the ISettings singleton, so every resolve
    /// of ISettings returns this same object.
    /// </summary>
    public class ResolveManager
    {
        /// <summary>
        /// ローカルファイルからロードされるリソース類インスタンスの定義
        /// </summary>
        public void LoadObjects()
        {
            // 各種設定値
            Mvx.IoCProvider.RegisterSingleton<ISettings>(new Settings_BribeVio());
        }
    }
}
