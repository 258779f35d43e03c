/*
 * Messenger message with no payload beyond its sender.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class PopToChildRegisterMessage : MvxMessage
    {
        public PopToChildRegisterMessage(object sender) : base(sender)
        {
        }
    }
}
