/*
 * Treats the user as logged in only when local settings hold a true data-sync flag and a non-null
 * user ID; a missing sync flag counts as false.
 */
using System;

using Acr.Settings;

using GarviDor.Core.Database;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Parameter;
using SQLite;
using MvvmCross.Plugins.Sqlite;

namespace GarviDor.Core.Services
{
    /// <summary>
    /// 認証サービス
    /// </summary>
    public class LoginService : ILoginService
    {
        /// <summary>
        /// ログイン認証
        /// </summary>
        /// <returns>ログイン済みかどうか</returns>
        public bool IsLoggedIn()
        {
            // 同期が成功しているか
            if (!Convert.ToBoolean(Settings.Local.Get("SettingServiceKey_DataSyncSucceed", false.ToString())))
                return false;

            // ユーザIDが取得出来ているか
            if (Settings.Local.Get<string>("SettingServiceKey_UserID", null) == null)
                return false;

            // A stored sync flag that is not True or False text throws in Convert.ToBoolean before
            // this line is reached.
            return true;
        }
    }
}
