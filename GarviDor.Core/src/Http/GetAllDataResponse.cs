namespace GarviDor.Core.Http
{
    using System;
    using System.Collections.Generic;
    using GarviDor.Core.Models.Entity;

    /// <summary>
    /// Full data download used in a data sync.
    /// </summary>
    public class GetAllDataResponse : BaseResponse
    {
        /// <summary>
        /// Gets or sets allinfo model
        /// </summary>
        public AllInfoData Data { get; set; }
    }

    /// <summary>
    /// Any list may be null when the server omits it, so callers should check before use.
    /// </summary>
    public class AllInfoData
    {
        /// <summary>
        /// Gets or sets UserLGInfo
        /// </summary>
        public UserLGInfo UserLGInfo { get; set; }

        /// <summary>
        /// Gets or sets Anniversary
        /// </summary>
        public List<Anniversary> AnniversaryLst { get; set; }

        /// <summary>
        /// Gets or sets Notification
        /// </summary>
        public List<Notification> NotificationLst { get; set; }

        /// <summary>
        /// Gets or sets Child
        /// </summary>
        public List<Child> ChildLst { get; set; }

        /// <summary>
        /// Gets or sets InfantMedicalExamination
        /// </summary>
        public List<WebInfantMedicalExamination> InfantMedicalExaminationLst { get; set; }

        /// <summary>
        /// Gets or sets ChildEventList
        /// </summary>
        public List<ChildEventModel> ChildEventList { get; set; }

        /// <summary>
        /// Gets or sets MaternityHealthScheduleModel
        /// </summary>
        public List<MaternityHealthCheckScheduleModel> MHScheduleLst { get; set; }

        /// <summary>
        /// Gets or sets MaternityHealthCheckModel
        /// </summary>
        public List<MaternityHealthCheckModel> MaternityHealthCheckLst { get; set; }

        /// <summary>
        /// Gets or sets MyPlan
        /// </summary>
        public List<LGMyPlanModel> MyPlanLst { get; set; }

        /// <summary>
        /// Gets or sets CalendarMemo
        /// </summary>
        public List<CalendarMemo> CalendarMemoLst { get; set; }

        /// <summary>
        /// Gets or sets MyPublicHealthNurse
        /// </summary>
        public MyPublicHealthNurseModel MyPublicNurseInfo { get; set; }

        /// <summary>
        /// Gets or sets ChildVaccineSchedule
        /// </summary>
        public List<ChildVaccineScheduleResponse> ChildVaccineScheduleLst { get; set; }

        /// <summary>
        /// Gets or sets ChildInjectionReservation
        /// </summary>
        public List<ChildInjectionReservation> ChildInjectionReservationLst { get; set; }

        /// <summary>
        /// Gets or sets MyPlan for new protocol
        /// </summary>
        public List<LGMyPlanModel> MyPlanLstForRandom { get; set; }
    }

    /// <summary>
    /// Per-user local government settings. The flags switch app features.
    /// </summary>
    public class UserLGInfo
    {
        /// <summary>
        /// Gets or sets AccessToken
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// Gets or sets WithinScheduler
        /// </summary>
        public bool WithinScheduler { get; set; }

        /// <summary>
        /// Gets or sets UserId
        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// Gets or sets LGCode
        /// </summary>
        public string LGCode { get; set; }

        /// <summary>
        /// Gets or sets CityName
        /// </summary>
        public string CityName { get; set; }

        /// <summary>
        /// Gets or sets LGAppTitle
        /// </summary>
        public string LGAppTitle { get; set; }

        /// <summary>
        /// Gets or sets ZipCode
        /// </summary>
        public string ZipCode { get; set; }

        /// <summary>
        /// Gets or sets IsMyMeByoRegistered
        /// </summary>
        public bool IsMyMeByoRegistered { get; set; }

        /// <summary>
        /// Gets or sets IsDefaultTitle
        /// </summary>
        public bool IsDefaultTitle { get; set; }

        /// <summary>
        /// Gets or sets RedirectionUrl
        /// </summary>
        public string RedirectionUrl { get; set; }

        /// <summary>
        /// Gets or sets IsVaccineLocalPushEnabled
        /// </summary>
        public bool IsVaccineLocalPushEnabled { get; set; }

        /// <summary>
        /// Gets or sets TitleImgUrl
        /// </summary>
        public string TitleImgUrl { get; set; }

        /// <summary>
        /// Gets or sets IsShowByPriverel
        /// </summary>
        public bool IsShowByPriverel { get; set; }

        /// <summary>
        /// Gets or sets LogoImgUrl
        /// </summary>
        public string LogoImgUrl { get; set; }

        /// <summary>
        /// Gets or sets SplashImgUrl
        /// </summary>
        public string SplashImgUrl { get; set; }

        /// <summary>
        /// Gets or sets JiimoServicePermission
        /// </summary>
        public bool HasJiimoServicePermission { get; set; }

        /// <summary>
        /// Gets or sets IsShowSelviroLineLink
        /// </summary>
        public bool IsShowSelviroLineLink { get; set; }

        /// <summary>
        /// Gets or sets RedirectionUrlList
        /// </summary>
        public List<RedirectUrlInfo> RedirectionUrlList { get; set; }
    }

    /// <summary>
    /// Redirect target chosen by notification type.
    /// </summary>
    public class RedirectUrlInfo
    {
        /// <summary>
        /// Gets or sets NotificationType
        /// </summary>
        public int NotificationType { get; set; }

        /// <summary>
        /// Gets or sets Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets RedirectionUrl
        /// </summary>
        public string Url { get; set; }
    }

    /// <summary>
    /// Child schedule event. Status is an integer code from the server.
    /// </summary>
    public class ChildEventModel
    {
        /// <summary>
        /// Gets or sets Schedule ID
        /// </summary>
        public int ScheduleID { get; set; }

        /// <summary>
        /// Gets or sets EventDate
        /// </summary>
        public DateTime EventDate { get; set; }

        /// <summary>
        /// Gets or sets Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets Status
        /// </summary>
        public int Status { get; set; }
    }

    /// <summary>
    /// Scheduled maternity checkup linked to a fetus and a hospital.
    /// </summary>
    public class MaternityHealthCheckScheduleModel
    {
        /// <summary>
        /// Gets or sets ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets FetusID
        /// </summary>
        public string FetusID { get; set; }

        /// <summary>
        /// Gets or sets HospitalID
        /// </summary>
        public string HospitalID { get; set; }

        /// <summary>
        /// Gets or sets HospitalName
        /// </summary>
        public string HospitalName { get; set; }

        /// <summary>
        /// Gets or sets ScheduleDate
        /// </summary>
        public DateTime ScheduleDate { get; set; }

        /// <summary>
        /// Gets or sets LinkUrl
        /// </summary>
        public string LinkUrl { get; set; }
    }

    /// <summary>
    /// Free-text memo attached to a calendar day.
    /// </summary>
    public class CalendarMemo
    {
        /// <summary>
        /// Gets or sets Date
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets Memo
        /// </summary>
        public string Memo { get; set; }
    }

    /// <summary>
    /// Plan message for a fetus or child, with an optional link and push flag.
    /// </summary>
    public class LGMyPlanModel
    {
        /// <summary>
        /// One field holds either a fetus ID or a child ID.
        /// </summary>
        public string FetusChildID { get; set; }

        /// <summary>
        /// Gets or sets Message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets LinkUrl
        /// </summary>
        public string LinkUrl { get; set; }

        /// <summary>
        /// Gets or sets HasPush
        /// </summary>
        public bool HasPush { get; set; }
    }

    /// <summary>
    /// Recorded maternity checkup. NumberOfWeeks may be absent.
    /// </summary>
    public class MaternityHealthCheckModel
    {
        /// <summary>
        /// Gets or sets ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets FetusID
        /// </summary>
        public string FetusID { get; set; }

        /// <summary>
        /// Gets or sets Date
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets NumberOfWeeks
        /// </summary>
        public int? NumberOfWeeks { get; set; }

    }

    /// <summary>
    /// Nullable dates stay null until each event happens. Phase and Step are bytes, so values must
    /// fit from 0 to 255.
    /// </summary>
    public class ChildVaccineScheduleResponse
    {
        public int? ID { get; set; }

        public string ChildID { get; set; }

        public string VaccineID { get; set; }

        public string VaccineName { get; set; }

        public byte Phase { get; set; }

        public byte Step { get; set; }

        public string Year { get; set; }

        public DateTime? ScheduledDate { get; set; }

        public DateTime? CompletionDate { get; set; }

        public DateTime? ReservationDate { get; set; }
    }

    /// <summary>
    /// Contact details of the assigned public health nurse.
    /// </summary>
    public class MyPublicHealthNurseModel
    {
        /// <summary>
        /// Gets or sets Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets AreaManager
        /// </summary>
        public string AreaManager { get; set; }

        /// <summary>
        /// Gets or sets Area
        /// </summary>
        public string Area { get; set; }
    }

    /// <summary>
    /// Injection reservation. ReservationStatus is a byte code from the server.
    /// </summary>
    public class ChildInjectionReservation
    {
        /// <summary>
        /// Gets or sets Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets ChildID
        /// </summary>
        public string ChildID { get; set; }

        /// <summary>
        /// Gets or sets ReservationDate
        /// </summary>
        public DateTime? ReservationDate { get; set; }

        /// <summary>
        /// Gets or sets OperationDate
        /// </summary>
        public DateTime? OperationDate { get; set; }

        /// <summary>
        /// Gets or sets ReservationStatus
        /// </summary>
        public byte ReservationStatus { get; set; }
    }
}
