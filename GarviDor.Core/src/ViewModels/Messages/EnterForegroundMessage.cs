/*
 * Messenger message with no payload; subscribers listen for the type itself.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class EnterForegroundMessage : MvxMessage
    {
        public EnterForegroundMessage(object sender) : base(sender)
        {
        }
    }
}
