/*
 * Names where a value came from: manual entry or a QR code.
 */
namespace GarviDor.Core
{
    public enum DXSourceTypes
    {
        Manual,
        QRCode,
    }
}
