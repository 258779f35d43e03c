/*
 * Request and response shapes for a calendar memo. A date and its body text go out, and the
 * response adds a string Data to BaseResponse.
 */
using System;

using GarviDor.Core.Http;

namespace GarviDor
{
    public class CalendarMemoRequest
    {
        /// <summary>
        /// 日付
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// 本文
        /// </summary>
        public string Memo { get; set; }
    }

    public class CalendarMemoResponse : BaseResponse
    {
        public string Data { get; set; }
    }
}
