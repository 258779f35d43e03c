/*
 * Payload-free messenger message; subscribers get only the sender.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class UnRegisterMessage : MvxMessage
    {
        public UnRegisterMessage(object sender) : base(sender)
        {
        }
    }
}
