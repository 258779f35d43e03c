/*
 * Names the two kinds of QR scan: Join and Submit.
 */
namespace GarviDor.Core
{
    public enum DXScanTypes
    {
        Join,
        Submit,
    }
}
