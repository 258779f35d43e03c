/*
 * A response whose whole payload is a single integer held in Data.
 */
namespace GarviDor.Core.Http
{
    public class CityNewsResponse : BaseResponse
    {
        public int Data { get; set; }
    }
}
