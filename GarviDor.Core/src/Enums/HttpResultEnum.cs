/*
 * HTTP status codes by name; each member's value is the numeric status code itself.
 */
namespace GarviDor.Core.Enums
{
    public enum HttpResultEnum
    {
        OK = 200,
        BadRequest = 400,
        Unauthorized = 401,
        Forbidden = 403,
        NotFound = 404,
        InternalServerError = 500,
        ServiceUnavailable = 503
    }
}
