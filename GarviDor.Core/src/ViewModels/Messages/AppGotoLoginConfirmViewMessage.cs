/*
 * Messenger message with no payload; subscribers receive only the sender, and the message type is
 * the signal.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class AppGotoLoginConfirmViewMessage : MvxMessage
    {
        public AppGotoLoginConfirmViewMessage(object sender) : base(sender)
        {
        }
    }
}
