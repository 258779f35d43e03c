/*
 * Messenger message carrying a string Type chosen by the sender; the constructor's doc comment
 * names the expected values, and this class does not check them.
 */
using System;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class UserIDAuthMessage : MvxMessage
    {
        /// <summary>
        /// ユーザID認証画面の呼び出し
        /// </summary>
        /// <param name="sender">MvxMessage.Sender</param>
        /// <param name="type">type: 「「アカウント切替」「バックアップ設定</param>
        public UserIDAuthMessage(object sender, string type) : base(sender)
        {
            Type = type;
        }

        public string Type { get; set; }
    }
}
