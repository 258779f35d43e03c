/*
 * Defines two messenger messages: one with no payload, and a failure notice whose Message the
 * constructor presets to a fixed error text that any holder can overwrite.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class SaveScheduleMessage : MvxMessage
    {
        public SaveScheduleMessage(object sender) : base(sender)
        {
        }
    }

    public class ShowScheduleSaveFailedMessage : MvxMessage
    {
        public string Message { get; set; }
        public ShowScheduleSaveFailedMessage(object sender) : base(sender)
        {
            Message = "予定保存にエラーが発生しました。";
        }
    }
}
