/*
 * Messenger message carrying an IDLinkResultEnum result, stored in LinkType so subscribers can
 * branch on it.
 */
using GarviDor.Core.Enums;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class IDLinkMessage : MvxMessage
    {
        public IDLinkResultEnum LinkType { get; set; }

        public IDLinkMessage(object sender, IDLinkResultEnum result) : base(sender)
        {
            LinkType = result;
        }
    }
}
