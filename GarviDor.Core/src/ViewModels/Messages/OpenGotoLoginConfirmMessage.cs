/*
 * Messenger message that carries only the sender reference.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class OpenGotoLoginConfirmMessage : MvxMessage
    {
        public OpenGotoLoginConfirmMessage(object sender) : base(sender)
        {
        }
    }
}
