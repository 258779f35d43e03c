/*
 * Carries an encoded QR string and a child ID to a decode request.
 */
namespace GarviDor.Core.Http
{
    public class QRCodeDecodeAPIRequest
    {
        public string EncodedQRCode { get; set; }

        public string ChildID { get; set; }
    }
}
