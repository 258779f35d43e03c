/*
 * Message carrying scanned QR text, published when a Submit-type scan completes.
 */
using MvvmCross.Plugin.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class QRCodeSubmitScanCompletedMessage : MvxMessage
    {
        public string QRCode { get; }
        public QRCodeSubmitScanCompletedMessage(object sender, string qrCode) : base(sender)
        {
            QRCode = qrCode;
        }
    }
}
