/*
 * Message with no payload, published when a Join-type scan is skipped.
 */
using MvvmCross.Plugin.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class QRCodeJoinScanSkipMessage : MvxMessage
    {
        public QRCodeJoinScanSkipMessage(object sender) : base(sender)
        {
        }
    }
}
