/*
 * Holds daily schedule entries under a Key, in the grouped-list shape a list view binds to. Each
 * entry carries ids, display text, and numeric schedule-type and vaccine-status codes.
 */
using System.Collections.Generic;

namespace GarviDor.Core.ViewModels
{
	public class DailyScheduleGroup : List<DailyScheduleContent>
	{
		public string Key { get; set; }

		public DailyScheduleGroup (string key, IEnumerable<DailyScheduleContent> items)
			: base (items)
		{
			this.Key = key;
		}
	}

	public class DailyScheduleContent
	{
		public string Id { get; set; }
		public string ChildId { get; set; }
		public string Title { get; set; }
		public string SubTitle { get; set; }
		public int ScheduleType { get; set; }
		public int VaccineStatus { get; set; }
	}

}
