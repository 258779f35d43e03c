/*
 * Holds custom date format strings; one adds a {0} slot in parentheses.
 */
namespace GarviDor.Core.Utils
{
	public class DateFormat
	{
		public const string Date = "yyyy年MM月dd日";
		public const string ExactDate = "yyyy/MM/dd";
		public const string DateAndDayWeek = "yyyy年MM月dd日({0})";
	}
}
