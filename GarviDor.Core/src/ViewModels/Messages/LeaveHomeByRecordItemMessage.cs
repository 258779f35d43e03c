/*
 * Messenger message holding only its sender; subscribers act on its type.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class LeaveHomeByRecordItemMessage : MvxMessage
    {
        public LeaveHomeByRecordItemMessage(object sender) : base(sender)
        {
        }
    }
}
