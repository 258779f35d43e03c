/*
 * Extraction outcomes: OK is 0, and four error kinds follow as 1 to 4.
 */
namespace GarviDor.Core.Enums
{
    public enum ExtractResult
    {
        OK = 0,
        IO_ERROR = 1,
        INVALID_ERROR = 2,
        ENCORDING_ERROR = 3,
        OTHER_ERROR = 4
    }
}
