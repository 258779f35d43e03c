/*
 * Messenger message with no data other than the sender.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class LogoImageMessage : MvxMessage
    {
        public LogoImageMessage(object sender) : base(sender)
        {
        }
    }
}
