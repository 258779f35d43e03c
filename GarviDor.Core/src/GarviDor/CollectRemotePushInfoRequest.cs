/*
 * Request and response shapes for sending a list of push delivery IDs. The response adds a single
 * string Data to BaseResponse.
 */
using System.Collections.Generic;

using GarviDor.Core.Http;
namespace GarviDor
{
    public class CollectRemotePushInfoRequest
    {
        /// <summary>
        /// いいね通知一覧の送信対象
        /// </summary>
        public List<string> PushDeliveryIDs { get; set; }
    }

    public class CollectRemotePushInfoResponse : BaseResponse
    {
        public string Data { get; set; }
    }
}
