/*
 * Badge-total shapes: the request names a badge type, a number and an item ID, and the response
 * wraps a BadgeDto.
 */
namespace GarviDor.Core.Http
{
    public class BadgeTotalResponse : BaseResponse
    {
        public BadgeDto Data { get; set; }
    }

    public class BadgeTotalRequest
    {
        public int BadgeType { get; set; }

        public int BadgeNumber { get; set; }

        public string ItemID { get; set; }
    }
}
