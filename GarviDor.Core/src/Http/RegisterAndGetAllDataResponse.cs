/*
 * A response whose Data is an AllInfoData model from GarviDor.Core.Models.
 */
using GarviDor.Core.Models;

namespace GarviDor.Core.Http
{
    public class RegisterAndGetAllDataResponse : BaseResponse
    {
        public AllInfoData Data { get; set; }
    }
}
