namespace GarviDor.Core.Enums
{
    /// <summary>
    /// LocalNotificationParam.Category: the schedule's category (ScheduleCategoryEnum values), plus
    /// the two reminders that no schedule row stands behind.
    /// </summary>
    public enum LocalNotificationCategoryEnum
    {
        VcVaccination = (int)ScheduleCategoryEnum.Vaccine,
        VcEvent = (int)ScheduleCategoryEnum.Event,
        VcCMSInfantMedicalExamination = (int)ScheduleCategoryEnum.CMSInfantMedicalExamination,
        VcInfantMedicalExamination = (int)ScheduleCategoryEnum.NormalInfantMedicalExamination,
        VcMaternityHealthExamination = (int)ScheduleCategoryEnum.MaternityHealthExamination,
        VcPromotion = 9,
        VcChildCreation = 10,
    }
}
