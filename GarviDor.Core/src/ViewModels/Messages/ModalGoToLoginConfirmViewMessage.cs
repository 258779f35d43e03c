/*
 * Messenger message with no payload; its type alone is the notification.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class ModalGoToLoginConfirmViewMessage : MvxMessage
    {
        public ModalGoToLoginConfirmViewMessage(object sender) : base(sender)
        {
        }
    }
}
