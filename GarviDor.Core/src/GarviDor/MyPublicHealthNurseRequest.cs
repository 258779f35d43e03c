/*
 * Describes the user's public health nurse. The request type holds the user ID, nurse name, area
 * manager name and area. The response reuses that same type as its Data.
 */
using GarviDor.Core.Http;

namespace GarviDor
{
    public class MyPublicHealthNurseRequest
    {
        // ユーザID
        public string UserID { get; set; }

        // 保健師氏名
        public string Name { get; set; }

        // 管轄エリア責任者名
        public string AreaManagerName { get; set; }

        // 管轄エリア
        public string Area { get; set; }
    }

    public class MyPublicHealthNurseResponse : BaseResponse
    {
        public MyPublicHealthNurseRequest Data {get;set;}
    }
}
