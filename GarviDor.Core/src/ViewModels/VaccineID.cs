/*
 * Names fixed vaccine ID strings as constants for comparisons by name.
 */
namespace GarviDor.Core.ViewModels
{
	public class VaccineID
	{
		public const string Dt = "V003";
		public const string Hib = "V008";
		public const string HaienKyukin = "V009";
		public const string Influenza = "V015";
		public const string Measles = "X001";
		public const string Rubella = "X002";
	}
}
