/*
 * A response that nests the genre list under Data.DeliveryGenres. Each genre has an integer ID, a
 * display name and an Order value for sorting or placement.
 */
using System.Collections.Generic;

namespace GarviDor.Core.Http
{
    public class DeliveryGenreResponse : BaseResponse
    {
        public DeliveryGenre Data { get; set; }
    }

    public class DeliveryGenre
    {
        public List<UserDeliveryGenre> DeliveryGenres { get; set; }
    }

    public class UserDeliveryGenre
    {
        public int GenreID { get; set; }

        public string GenreName { get; set; }

        public int Order { get; set; }
    }
}
