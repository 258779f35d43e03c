/*
 * Empty messenger message; only the sender and the type reach subscribers.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class ClearMessage : MvxMessage
    {
        public ClearMessage(object sender) : base(sender)
        {
        }
    }
}
