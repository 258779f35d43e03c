/*
 * A response listing candidate living places. Each place is split into state, city and address,
 * and carries its LGCode.
 */
using System.Collections.Generic;
using GarviDor.Core.Http;

namespace GarviDor.Core.Http
{
    public class LivingPlaceResponse : BaseResponse
    {
        public List<LivingPlaceResponseData> Data { get; set; }
    }

    public class LivingPlaceResponseData
    {
        public string State { get; set; }

        public string City { get; set; }

        public string Address { get; set; }

        public string LGCode { get; set; }

        /// <summary>
        /// Concatenates the parts with no separator, so State "東京都", City "千代田区" and Address "丸の内"
        /// give "東京都千代田区丸の内". Any null part contributes an empty string.
        /// </summary>
        public string TotalAddress 
        {
           get{ 
                return State + City + Address;
            } 
        }

    }
}
