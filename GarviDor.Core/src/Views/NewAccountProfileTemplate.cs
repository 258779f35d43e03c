/*
 * Model for LoginProfileTemplate, which writes Url as the form action and the name, zip code,
 * address, sex, birth parts and mail address as fields; LGCode and BirthDayTime are not written.
 */
namespace GarviDor.Core.Views
{
    using System;

    public class NewAccountProfileTemplate
    {
        public string Url { get; set; }

        public string Name { get; set; }

        public int Sex { get; set; }

        public string ZipCode { get; set; }

        public string Address { get; set; }

        public string BirthYear { get; set; }

        public string BirthMonth { get; set; }

        public string BirthDay { get; set; }

        public string MailAddress { get; set; }

        public string LGCode { get; set; }

        public DateTime BirthDayTime { get; set; }
    }
}
