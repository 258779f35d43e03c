using GarviDor.Core.Views.Params;
using System.Threading.Tasks;

namespace GarviDor.Core.Services.Interfaces
{
    /// <summary>
    /// アカウント　<see cref="AccuntSetupViewModelService.AppleIDAuthService"/>
    /// サインイン
    /// </summary>
    public interface IAppleIDAuthService
    {
        /// <summary>
        /// サインイン（Apple ID)
        /// 1.uIdAccount情報を表示する
        /// 2.TelbedexIdAccount情報を表示する
        /// 3.サインインする
        /// </summary>
        Task<AppleAuthAccount> SignInAsync();
    }
}
