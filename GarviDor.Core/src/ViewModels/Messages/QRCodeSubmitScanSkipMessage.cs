/*
 * Message with no payload, published when a Submit-type scan is skipped.
 */
using MvvmCross.Plugin.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class QRCodeSubmitScanSkipMessage : MvxMessage
    {
        public QRCodeSubmitScanSkipMessage(object sender) : base(sender)
        {
        }
    }
}
