namespace GarviDor.Core.Http
{
    using System.Collections.Generic;

    using GarviDor.Core.Models.Parameter;

    /// <summary>
    /// Reply carrying every child record in Data.
    /// </summary>
    public class ChildResponse : BaseResponse
    {
        /// <summary>
        /// Gets or sets Child
        /// </summary>
        public List<ChildDto> Data { get; set; }
    }
}
