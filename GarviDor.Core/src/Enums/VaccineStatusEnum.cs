namespace GarviDor.Core.Enums
{
    /// <summary>
    /// LGDailyScheduleContent.VaccineStatus of a vaccine row: 1 when the shot is done.
    /// </summary>
    public enum VaccineStatusEnum
    {
        UnVaccination = 0,
        Vaccinated = 1,
    }
}
