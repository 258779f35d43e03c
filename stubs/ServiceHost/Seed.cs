// Stand-in for the backend's staff-entered data: local governments, zip codes, genres, vaccine schedules, check-ups, events (seed/seed.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace ServiceHost
{
    public class Seed
    {
        public List<AppVersionFile> AppVersionFiles { get; set; } = new List<AppVersionFile>();
        public List<LocalGovernment> LocalGovernments { get; set; } = new List<LocalGovernment>();
        public List<ZipEntry> ZipCodes { get; set; } = new List<ZipEntry>();
        public List<VaccineSchedule> VaccineSchedules { get; set; } = new List<VaccineSchedule>();
        public List<AgeGuide> AgeGuides { get; set; } = new List<AgeGuide>();

        public static Seed Load(string path)
        {
            return JsonConvert.DeserializeObject<Seed>(File.ReadAllText(path));
        }

        public LocalGovernment LG(string lgCode)
        {
            return LocalGovernments.FirstOrDefault(x => x.LGCode == lgCode);
        }

        public List<ZipEntry> Zip(string zipCode)
        {
            var zip = (zipCode ?? "").Replace("-", "").Trim();
            return ZipCodes.Where(x => x.ZipCode == zip).ToList();
        }

        /// <summary>The zip entry whose full address the given address starts with; else the zip's first entry.</summary>
        public ZipEntry Place(string zipCode, string address)
        {
            var entries = Zip(zipCode);
            return entries.Where(x => !string.IsNullOrEmpty(address) && address.StartsWith(x.State + x.City + x.Address))
                .OrderByDescending(x => x.Address.Length).FirstOrDefault() ?? entries.FirstOrDefault();
        }
    }

    public class AppVersionFile
    {
        public string Head { get; set; }
        public string Path { get; set; }
        public string ManifestFolder { get; set; }
        public string Version { get; set; }
    }

    public class LocalGovernment
    {
        public string LGCode { get; set; }
        public string CityName { get; set; }
        public string AppTitle { get; set; }
        public bool IsDefaultTitle { get; set; }
        public string TitleImg { get; set; }
        public string LogoImg { get; set; }
        public string SplashImg { get; set; }
        public bool IsVaccineLocalPushEnabled { get; set; }
        public bool IsShowByPriverel { get; set; }
        public bool HasJiimoServicePermission { get; set; }
        public bool IsShowSelviroLineLink { get; set; }
        /// <summary>Set when the local government's service closes: the next all-data call answers 403 with it once.</summary>
        public string CloseRedirectUrl { get; set; }
        public List<RedirectUrlInfo> RedirectionUrlList { get; set; } = new List<RedirectUrlInfo>();
        public List<UserDeliveryGenre> DeliveryGenres { get; set; } = new List<UserDeliveryGenre>();
        public List<CheckUp> CheckUps { get; set; } = new List<CheckUp>();
        public List<LGEvent> Events { get; set; } = new List<LGEvent>();
        public List<Notification> Notifications { get; set; } = new List<Notification>();
        /// <summary>Codes of the medical institutions that take DX submissions (their QR codes).</summary>
        public List<string> MedicalInstitutions { get; set; } = new List<string>();
    }

    public class ZipEntry : LivingPlace
    {
        public string ZipCode { get; set; }
    }

    /// <summary>A dose due at an age: the child's date is birthday + AgeMonths + AgeDays.</summary>
    public class VaccineSchedule
    {
        public string VaccineID { get; set; }
        public string VaccineName { get; set; }
        public byte Phase { get; set; }
        public byte Step { get; set; }
        public int AgeMonths { get; set; }
        public int AgeDays { get; set; }
    }

    /// <summary>A local government's group check-up, held at an age.</summary>
    public class CheckUp
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public int AgeMonths { get; set; }
        public int AgeDays { get; set; }
        public string Place { get; set; }
        public string BringingThing { get; set; }
        public string Content { get; set; }
    }

    /// <summary>A monthly event on a day of the month; the next one from today is handed out.</summary>
    public class LGEvent
    {
        public int ScheduleID { get; set; }
        public string Title { get; set; }
        public int Day { get; set; }
        public int Status { get; set; }
    }

    /// <summary>Useful info and my-plan text for an age in months (negative: months before the due date).</summary>
    public class AgeGuide
    {
        public int FromMonths { get; set; }
        public int ToMonths { get; set; }
        public string UsefulInfo { get; set; }
        public string Plan { get; set; }
        public string LinkUrl { get; set; }
    }
}
