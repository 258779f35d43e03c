/*
 * Messenger message without payload; subscribers receive only the sender.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class PasswordConfirmMessage : MvxMessage
    {
        public PasswordConfirmMessage(object sender) : base(sender)
        {
        }
    }
}
