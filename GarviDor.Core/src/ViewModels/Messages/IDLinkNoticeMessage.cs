/*
 * Messenger message with no payload beyond the sender.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class IDLinkNoticeMessage : MvxMessage
    {
        public IDLinkNoticeMessage(object sender) : base(sender)
        {
        }
    }
}
