using System.Collections.Generic;
using GarviDor.Core.Models.Entity;

namespace GarviDor.Core.Http
{
    /// <summary>
    /// すべてダッシュボードに返し
    /// </summary>
    public class AllDashboardResponse : BaseResponse
    {
        /// <summary>
        /// One dashboard entry per child.
        /// </summary>
        public List<DashboardResponse> Data { get; set; }
    }

    /// <summary>
    /// ダッシュボードに返し
    /// </summary>
    public class DashboardResponse
    {
        /// <summary>
        /// ワクチングループを選べるかどうか
        /// </summary>
        public bool HasChildVaccineSelection;

        /// <summary>
        /// かかりつけ医登録
        /// </summary>
        public bool HasPrimaryDoctor;

        /// <summary>
        /// 次回接種予定日
        /// </summary>
        public string NextVaccinationScheduledDate;

        /// <summary>
        ///     Gets or sets CompletedVaccines
        /// </summary>
        public List<DashboardCompletedVaccines> CompletedVaccines;

        /// <summary>
        ///     Gets or sets ScheduledVaccines
        /// </summary>
        public List<DashboardScheduledVaccines> ScheduledVaccines;

        /// <summary>
        ///     Gets or sets AvailableVaccines
        /// </summary>
        public List<DashboardAvailableVaccines> AvailableVaccines;

        /// <summary>
        ///     Gets or sets Child
        /// </summary>
        public DashboardChild Child;

        /// <summary>
        /// Gets or sets ScheduledHospital
        /// </summary>
        public Hospital ScheduledHospital;

        /// <summary>
        /// Gets or sets PrimaryCareDoctor
        /// </summary>
        public Hospital PrimaryCareDoctor;
    }

    /// <summary>
    ///     Gets or sets CompletedVaccines
    /// </summary>
    public class DashboardCompletedVaccines
    {
        /// <summary>
        /// Gets or sets Vaccine
        /// </summary>
        public VaccineResponse Vaccine;

        /// <summary>
        /// Gets or sets VaccineSchedule
        /// </summary>
        public DashboardVaccineSchedule VaccineSchedule;

        /// <summary>
        ///     Gets or sets CompletedDate
        /// </summary>
        public string CompletedDate;
    }

    /// <summary>
    ///     Gets or sets ScheduledVaccines
    /// </summary>
    public class DashboardScheduledVaccines
    {
        /// <summary>
        /// Gets or sets Vaccines
        /// </summary>
        public VaccineResponse Vaccine;

        /// <summary>
        /// Gets or sets VaccineSchedule
        /// </summary>
        public DashboardVaccineSchedule VaccineSchedule;
    }

    /// <summary>
    /// 接種可能なワクチン表示
    /// </summary>
    public class DashboardAvailableVaccines
    {
        /// <summary>
        ///     Gets or sets Vaccine
        /// </summary>
        public VaccineResponse Vaccine;

        /// <summary>
        /// Gets or sets VaccineSchedule
        /// </summary>
        public DashboardVaccineSchedule VaccineSchedule;

        /// <summary>
        ///     Gets or sets ViewEstimatedDate
        /// </summary>
        public string ViewEstimatedDate;

        /// <summary>
        ///     Gets or sets EndDate
        /// </summary>
        public string EndDate;
    }

    /// <summary>
    ///     Gets or sets Vaccine
    /// </summary>
    public class VaccineResponse
    {
        /// <summary>
        ///     Gets or sets VaccineID
        /// </summary>
        public string V_VaccineID;

        /// <summary>
        /// Gets or sets VaccineName
        /// </summary>
        public string V_VaccineName;

        /// <summary>
        /// Gets or sets InoculationType
        /// </summary>
        public int V_InoculationType;

        /// <summary>
        /// Gets or sets GenderType
        /// </summary>
        public int V_GenderType;

        /// <summary>
        /// Gets or sets DisplayOrder
        /// </summary>
        public int V_DisplayOrder;

        /// <summary>
        /// Gets or sets VaccineType
        /// </summary>
        public int V_VaccineType;
    }

    /// <summary>
    ///     Gets or sets Child
    /// </summary>
    public class DashboardChild
    {
        /// <summary>
        ///     Gets or sets ChildID
        /// </summary>
        public string C_ChildID;
    }

    /// <summary>
    ///     Gets or sets Hospital
    /// </summary>
    public class Hospital
    {
        /// <summary>
        ///     Gets or sets HospitalId
        /// </summary>
        public string H_HospitalID;

        /// <summary>
        ///     Gets or sets HospitalName
        /// </summary>
        public string H_Name;
        
        /// <summary>
        /// Gets or sets Address
        /// </summary>
        public string H_Address;

        /// <summary>
        /// Gets or sets Tel
        /// </summary>
        public string H_Tel;

        /// <summary>
        /// Gets or sets Monday
        /// </summary>
        public bool? H_Monday;

        /// <summary>
        ///     Gets or sets Tuesday
        /// </summary>
        public bool? H_Tuesday;

        /// <summary>
        ///     Gets or sets Wednesday
        /// </summary>
        public bool? H_Wednesday;

        /// <summary>
        ///     Gets or sets Thursday
        /// </summary>
        public bool? H_Thursday;

        /// <summary>
        ///     Gets or sets Friday
        /// </summary>
        public bool? H_Friday;

        /// <summary>
        ///     Gets or sets Saturday
        /// </summary>
        public bool? H_Saturday;

        /// <summary>
        ///     Gets or sets Sunday
        /// </summary>
        public bool? H_Sunday;
    }

    /// <summary>
    ///     Gets or sets VaccineSchedule
    /// </summary>
    public class DashboardVaccineSchedule
    {
        /// <summary>
        ///     Gets or sets VaccineID
        /// </summary>
        public string VS_VaccineID;

        /// <summary>
        ///     Gets or sets Phase
        /// </summary>
        public int VS_Phase;

        /// <summary>
        ///     Gets or sets Step
        /// </summary>
        public int VS_Step;
    }
}
