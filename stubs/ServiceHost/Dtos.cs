// Stand-in for the backend's wire types: the JSON shapes DataSyncService sends and reads (names = the client's C# names).
using System;
using System.Collections.Generic;

namespace ServiceHost
{
    public class Envelope
    {
        public bool Status { get; set; }
        public string Message { get; set; }
        public string ErrorCode { get; set; }
        public string RedirectUrl { get; set; }
        public object Data { get; set; }
    }

    // ---- requests ----
    public class LoginRequest { public string Token { get; set; } public string TokenSecret { get; set; } public string AppName { get; set; } }
    public class GuestLoginRequest { public string Token { get; set; } }
    public class IDCooperationRequest { public string Token { get; set; } public string ProviderName { get; set; } }
    public class LoginUserDeliveryGenreRequest { public int[] UserDeliveryGenre { get; set; } }
    public class CalendarMemoRequest { public DateTime Date { get; set; } public string Memo { get; set; } }
    public class CollectRemotePushInfoRequest { public List<string> PushDeliveryIDs { get; set; } }
    public class BadgeTotalRequest { public int BadgeType { get; set; } public int BadgeNumber { get; set; } public string ItemID { get; set; } }
    public class QRCodeDecodeAPIRequest { public string EncodedQRCode { get; set; } public string ChildID { get; set; } }

    public class LoginProfileRequest
    {
        public string Name { get; set; }
        public string ZipCode { get; set; }
        public string Address { get; set; }
        public int Sex { get; set; }
        public string BirthYear { get; set; }
        public string BirthMonth { get; set; }
        public string BirthDay { get; set; }
        public string MailAddress { get; set; }
        public bool IsOriginalIdRegister { get; set; }
        public int[] UserDeliveryGenre { get; set; }
    }

    public class LoginFetusRequest
    {
        public string Name { get; set; }
        public string BirthYear { get; set; }
        public string BirthMonth { get; set; }
        public string BirthDay { get; set; }
        public int Sex { get; set; }
        public string MomWeight { get; set; }
        public string MomHeight { get; set; }
    }

    public class LoginChildRequest
    {
        public string Name { get; set; }
        public string BirthYear { get; set; }
        public string BirthMonth { get; set; }
        public string BirthDay { get; set; }
        public int Sex { get; set; }
        public int BloodType { get; set; }
        public int Rh { get; set; }
        public int? Icon { get; set; }
        public int? ImgColor { get; set; }
    }

    public class RegisterProfileAndChildrenRequest
    {
        public LoginProfileRequest UserModel { get; set; }
        public LoginFetusRequest FetusModel { get; set; }
        public List<LoginChildRequest> ChildModelList { get; set; }
    }

    public class RegisterChildrenRequest
    {
        public LoginFetusRequest FetusModel { get; set; }
        public List<LoginChildRequest> ChildModelList { get; set; }
    }

    public class MyPublicHealthNurseRequest
    {
        public string UserID { get; set; }
        public string Name { get; set; }
        public string AreaManagerName { get; set; }
        public string Area { get; set; }
    }

    // ---- response data ----
    public class LoginDto : RefreshTokenDto
    {
        public string AccessTokenForWEB { get; set; }
        public string SessionID { get; set; }
        public string LoginProvider { get; set; }
        public bool HasJiimoServicePermission { get; set; }
    }

    /// <summary>The user and local-government fields that the login, refresh, guest-login, link and all-data answers share.</summary>
    public class RefreshTokenDto
    {
        public string AccessToken { get; set; }
        public bool WithinScheduler { get; set; }
        public string UserID { get; set; }
        public string LGCode { get; set; }
        public string CityName { get; set; }
        public string LGAppTitle { get; set; }
        public string ZipCode { get; set; }
        public bool IsMyMeByoRegistered { get; set; }
        public bool IsDefaultTitle { get; set; }
        public string RedirectionUrl { get; set; }
        public bool IsVaccineLocalPushEnabled { get; set; }
    }

    public class UserLGInfo : RefreshTokenDto
    {
        public string TitleImgUrl { get; set; }
        public bool IsShowByPriverel { get; set; }
        public string LogoImgUrl { get; set; }
        public string SplashImgUrl { get; set; }
        public bool HasJiimoServicePermission { get; set; }
        public bool HasLannenexServicePermission { get; set; }
        public bool IsShowSelviroLineLink { get; set; }
        public List<RedirectUrlInfo> RedirectionUrlList { get; set; }
    }

    public class CooperationInfo : RefreshTokenDto
    {
        public string LoginProvider { get; set; }
        public string TitleImgUrl { get; set; }
        public bool IsShowByPriverel { get; set; }
        public string LogoImgUrl { get; set; }
        public string SplashImgUrl { get; set; }
        public List<RedirectUrlInfo> RedirectionUrlList { get; set; }
        public bool HasJiimoServicePermission { get; set; }
    }

    public class LoginProfileResponseData
    {
        public string AccessToken { get; set; }
        public bool WithinScheduler { get; set; }
        public string UserID { get; set; }
        public string LGCode { get; set; }
        public string LGAppTitle { get; set; }
        public string SessionID { get; set; }
        public string AccessTokenForWEB { get; set; }
    }

    public class RedirectUrlInfo { public int NotificationType { get; set; } public string Title { get; set; } public string Url { get; set; } }
    public class LivingPlace { public string State { get; set; } public string City { get; set; } public string Address { get; set; } public string LGCode { get; set; } }
    public class UserDeliveryGenre { public int GenreID { get; set; } public string GenreName { get; set; } public int Order { get; set; } }
    public class DeliveryGenre { public List<UserDeliveryGenre> DeliveryGenres { get; set; } }
    public class BadgeDto { public int BadgeNumber { get; set; } public string UserID { get; set; } }

    public class AllInfoData
    {
        public UserLGInfo UserLGInfo { get; set; }
        public List<object> AnniversaryLst { get; set; }
        public List<Notification> NotificationLst { get; set; }
        public List<Child> ChildLst { get; set; }
        public List<WebInfantMedicalExamination> InfantMedicalExaminationLst { get; set; }
        public List<ChildEventModel> ChildEventList { get; set; }
        public List<object> MHScheduleLst { get; set; }
        public List<object> MaternityHealthCheckLst { get; set; }
        public List<LGMyPlanModel> MyPlanLst { get; set; }
        public List<CalendarMemo> CalendarMemoLst { get; set; }
        public MyPublicHealthNurseModel MyPublicNurseInfo { get; set; }
        public List<ChildVaccineScheduleResponse> ChildVaccineScheduleLst { get; set; }
        public List<object> ChildInjectionReservationLst { get; set; }
        public List<LGMyPlanModel> MyPlanLstForRandom { get; set; }
    }

    // Entity-typed lists (Notification, Child): the client deserializes them straight into its SQLite entities.
    // Lists the server holds nothing for (anniversaries, pregnancy check-ups, reservations) go out empty.
    public class Notification
    {
        public int Id { get; set; }
        public int NotificationId { get; set; }
        public string Title { get; set; }
        public int Type { get; set; }
        public string LinkURL { get; set; }
        public DateTime? Date { get; set; }
        public string ItemId { get; set; }
    }

    public class Child
    {
        public int Id { get; set; }
        public string ChildId { get; set; }
        public string Name { get; set; }
        public int Gender { get; set; }
        public string ExpectedBirthday { get; set; }
        public string Birthday { get; set; }
        public int ChildType { get; set; }
        public string UsefulInfo { get; set; }
        public bool IsMyMeByoRegistered { get; set; }
        public int? Icon { get; set; }
        public int? ImgColor { get; set; }
    }

    public class WebInfantMedicalExamination
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string ExaminationDate { get; set; }
        public string ExaminationPlace { get; set; }
        public string BringingThing { get; set; }
        public string ExaminationContent { get; set; }
        public string ChildID { get; set; }
    }

    public class ChildEventModel { public int ScheduleID { get; set; } public DateTime EventDate { get; set; } public string Title { get; set; } public int Status { get; set; } }
    public class LGMyPlanModel { public string FetusChildID { get; set; } public string Message { get; set; } public string LinkUrl { get; set; } public bool HasPush { get; set; } }
    public class CalendarMemo { public DateTime Date { get; set; } public string Memo { get; set; } }
    public class MyPublicHealthNurseModel { public string Name { get; set; } public string AreaManager { get; set; } public string Area { get; set; } }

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

}
