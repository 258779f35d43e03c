/*
 * File outcomes: OK is 0, and four error kinds follow as 1 to 4.
 */
namespace GarviDor.Core.Enums
{
    public enum FileStateEnum
    {
        OK = 0,
        CONNECTION_ERROR = 1,
        LOCALSTORAGE_ERROR = 2,
        FILE_ERROR = 3,
        UNKNOWN_ERROR = 4
    }
}
