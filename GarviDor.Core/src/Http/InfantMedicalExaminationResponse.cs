using System.Collections.Generic;
namespace GarviDor.Core.Http
{
    /// <summary>
    /// Reply listing infant checkups across all children.
    /// </summary>
    public class InfantMedicalExaminationResponse : BaseResponse
    {
        /// <summary>
        /// Gets or sets InfantMedicalExamination model
        /// </summary>
        public List<WebInfantMedicalExamination> Data { get; set; }

    }

    /// <summary>
    /// Dates are strings as sent by the server, and parsing is left to the caller.
    /// </summary>
    public class WebInfantMedicalExamination
    {
        /// <summary>
        /// Gets or sets ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets ExaminationDate
        /// </summary>
        public string ExaminationDate { get; set; }

        /// <summary>
        /// Gets or sets ExaminationPlace
        /// </summary>
        public string ExaminationPlace { get; set; }

        /// <summary>
        /// Gets or sets BringingThing
        /// </summary>
        public string BringingThing { get; set; }

        /// <summary>
        /// Gets or sets ExaminationContent
        /// </summary>
        public string ExaminationContent { get; set; }

        /// <summary>
        /// Gets or sets ChildID
        /// </summary>
        public string ChildID { get; set; }
    }
}
