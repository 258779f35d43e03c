/*
 * Message carrying scanned QR text, published when a Join-type scan completes.
 */
using MvvmCross.Plugin.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class QRCodeJoinScanCompletedMessage : MvxMessage
    {
        public string QRCode { get; }
        public QRCodeJoinScanCompletedMessage(object sender, string qrCode) : base(sender)
        {
            QRCode = qrCode;
        }
    }
}
