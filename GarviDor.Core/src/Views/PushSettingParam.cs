/*
 * Holds push settings as public fields rather than properties: a PushTime string and nine boolean
 * switches, with no logic.
 */
namespace GarviDor.Core.Views
{
    public class PushSettingParam
    {
        public string PushTime;
        public bool CurrentDaySwitch;
        public bool YestodaySwitch;
        public bool ThreeDaysBeforeSwitch;
        public bool WeekBeforeSwitch;
        public bool MonthBeforeSwitch;
        public bool InfantExaminationSwitch;
        public bool PregnancyExaminationSwitch;
        public bool VaccineSwitch;
        public bool EventSwitch;

        /// <summary>
        /// Only PushTime differs from the field default: it starts empty instead of null, and every
        /// switch starts off.
        /// </summary>
        public PushSettingParam()
        {
            this.PushTime = string.Empty;
            this.CurrentDaySwitch = false;
            this.YestodaySwitch = false;
            this.ThreeDaysBeforeSwitch = false;
            this.WeekBeforeSwitch = false;
            this.MonthBeforeSwitch = false;
            this.InfantExaminationSwitch = false;
            this.PregnancyExaminationSwitch = false;
            this.VaccineSwitch = false;
            this.EventSwitch = false;
        }
    }
}
