/*
 * Has the same grouped shape as DailyScheduleGroup. Its entries add vaccine phase and step,
 * inoculation and gender codes, a scheduled date as text, hospital contact details, and the
 * child's colour and type.
 */
using System.Collections.Generic;

namespace GarviDor.Core.ViewModels
{
	public class LGDailyScheduleGroup : List<LGDailyScheduleContent>
	{
		public string Key { get; set; }

		public LGDailyScheduleGroup (string key, IEnumerable<LGDailyScheduleContent> items)
			: base (items)
		{
			this.Key = key;
		}
	}

	public class LGDailyScheduleContent
	{
		public string Id { get; set; }
		public string ChildId { get; set; }
		public string Title { get; set; }
		public string SubTitle { get; set; }
		public int ScheduleType { get; set; }
		public int VaccineStatus { get; set; }
		public int VaccinePhase { get; set; }
		public int VaccineStep { get; set; }
		public int InoculationType { get; set; }
		public int TargetGender { get; set; }
		public string ScheduledDate { get; set; }
		public string HospitalName { get; set; }
		public string HospitalAddress { get; set; }
		public string HospitalOffDay { get; set; }
		public string HospitalTel { get; set; }
		/// <summary>
		/// Nullable, so an entry may carry no colour at all.
		/// </summary>
		public int? ChildImgColor { get; set; }
		public int ChildType { get; set; }
	}

}
