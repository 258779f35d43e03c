/*
 * Keeps relative path fragments for web pages and decides whether a given URL belongs to a fixed
 * group of those pages. BackToHomeView lowercases the URL and passes it, with each pattern, to
 * JudgeUrl, which does a case-insensitive substring search. The group is a subset of the
 * constants, mixed with a few full URLs written out inline. Constants left out of BackToHomeView,
 * such as WebMyPlanUrl or the vaccine and hospital paths, never make it return true unless another
 * pattern happens to match.
 */
using System;

namespace GarviDor.Core.ViewModels
{
    public static class WebViewUrl
    {
        /// <summary>
        /// Each value is a path fragment with no host. JudgeUrl matches it anywhere in the URL, so
        /// slashes are part of the pattern: WebmhlistUrl needs "mh/list/" with the trailing slash,
        /// and WebFetusIndexUrl needs "fetus/index/".
        /// </summary>
        public const string WebAnniversaryUrl = "Anniversary/list";
        public const string WebAnniversaryInputUrl = "Anniversary/input";
        public const string WebMaternitygraphUrl = "maternitygraph/Input";
        public const string WebFetusgraphUrl = "etusgraph/Input";
        public const string WebDentallistUrl = "dental/list";
        public const string WebInfantgraphInputUrl = "infantgraph/Input";
        public const string WebmhlistUrl = "mh/list/";
        public const string WebMyPlanUrl = "LGMyPlan/Index";
        public const string WebihlistUrl = "ih/list";
        public const string WebmhrecordlistUrl = "mh/RecordList";
        public const string WebFetusDashboardUrl = "Fetusdashboard/Index";
        public const string WebCurrentstatelistUrl = "currentstate/list";
        public const string WebpersonalityDiagnosticUrl = "personalityDiagnostic/input";
        public const string WebbirthregisterUrl = "birthregister/select";
        public const string WebSidereaderFetusUrl = "Sidereader/RecommendFetus";
        public const string WebSidereaderChildUrl = "Sidereader/RecommendChild";
        public const string WebFetusIndexUrl = "fetus/index/";
        public const string WebInfantIndexUrl = "infant/index";
        public const string WebAnniversaryDetailUrl = "Anniversary/detail";
        public const string WebTopCityinformationsUrl = "top/cityinformations";
        public const string WebTopDiaryUrl = "top/diary";
        public const string WebBirthIndexUrl = "birth/index";
        public const string WebBirthEditFinUrl = "birtheditor/fin";
        public const string WebBirthRegisterFinishUrl = "birthregister/fin";
        public const string VaccineManageUrl = "VaccinationManage/List";
        public const string VaccineManageGroupInoculationUrl = "VaccinationManage/GroupInoculation";
        public const string VaccineRecordUrl = "VaccinationRecord/List";
        public const string VaccineOnlineFinishUrl = "OnlineReservation/Fin";
        public const string MyPlanForRandomUrl = "QA/Ebetsu";
        public const string HospitalDetailUrl = "Hospital/Detail";
        public const string HospitalOnlineDetailUrl = "Hospital/OnlineDetail";

        /// <summary>
        /// Returns true as soon as any listed pattern occurs in the URL. The || chain
        /// short-circuits, so the checks after the first match are skipped, and false means no
        /// pattern matched at all.
        /// </summary>
        public static bool BackToHomeView(string url)
        {
            // A null url throws NullReferenceException here, before any pattern is checked.
            var urlLower = url.ToLower();
            return JudgeUrl(urlLower, "https://www.maternal-app.example/top/cityinformations") ||
                   JudgeUrl(urlLower, "https://www.maternal-app.example/top/diary") ||
                   JudgeUrl(urlLower, WebAnniversaryUrl) ||
                   JudgeUrl(urlLower, WebAnniversaryInputUrl) ||
                   JudgeUrl(urlLower, WebMaternitygraphUrl) ||
                   JudgeUrl(urlLower, WebFetusgraphUrl) ||
                   JudgeUrl(urlLower, WebDentallistUrl) ||
                   JudgeUrl(urlLower, WebInfantgraphInputUrl) ||
                   JudgeUrl(urlLower, WebmhlistUrl) ||
                   JudgeUrl(urlLower, WebihlistUrl) ||
                   JudgeUrl(urlLower, WebCurrentstatelistUrl) ||
                   JudgeUrl(urlLower, WebpersonalityDiagnosticUrl) ||
                   JudgeUrl(urlLower, WebbirthregisterUrl) ||
                   JudgeUrl(urlLower, "https://www.maternal-app.example/Sidereader/RecommendFetusall") ||
                   JudgeUrl(urlLower, WebSidereaderFetusUrl) ||
                   JudgeUrl(urlLower, WebSidereaderChildUrl) ||
                   JudgeUrl(urlLower, WebFetusIndexUrl) ||
                   JudgeUrl(urlLower, WebInfantIndexUrl) ||
                   JudgeUrl(urlLower, WebBirthIndexUrl) ||
                   JudgeUrl(urlLower, WebBirthEditFinUrl) ||
                   JudgeUrl(urlLower, WebBirthRegisterFinishUrl) ||
                   JudgeUrl(urlLower, VaccineOnlineFinishUrl);
        }

        /// <summary>
        /// Extension method on string that reports whether toCheck occurs anywhere in source,
        /// ignoring case. For example, "a/Top/Diary" checked against "top/diary" gives index 2, so
        /// the result is true.
        /// </summary>
        public static bool JudgeUrl(this String source, String toCheck)
        {
            // An empty toCheck gives index 0 and so true. A null source throws
            // NullReferenceException, and a null toCheck makes IndexOf throw
            // ArgumentNullException.
            return source.IndexOf(toCheck, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
