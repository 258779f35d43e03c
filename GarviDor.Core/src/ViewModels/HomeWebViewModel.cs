/*
 * Backs a screen that shows web content. It offers commands to close the screen or open the main
 * view, and sorts a loaded URL into a child-list mode by matching it against API paths. It can
 * also open the calendar view on a date taken from a URL, or on today's date.
 * ShouldInitChildListBar tests three groups in a fixed order (calendar, then fetus pages, then
 * infant pages), and the first group with a matching path decides the result.
 */
using GarviDor.Core.Services;
using System;
using System.Linq;

namespace GarviDor.Core.ViewModels
{
    using System;
    using System.Windows.Input;
    using GarviDor.Core.Services;
    using GarviDor.Core.Utils;
    using GarviDor.ViewModels.Common;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Plugins.Messenger;

    public class HomeWebViewModel : BaseMainViewModel
    {
        private MvxCommand _backCommand;
        private MvxCommand _toHomeCommand;

        public HomeWebViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IChildService childService, ILGCodeService lgCodeService, IMvxMessenger messenger, IGAForWebViewService gAForWebViewService)
            : base(dataSyncService, scheduleService, childService, lgCodeService, messenger, gAForWebViewService)
        {
        }

        public ICommand BackCommand
        {
            get
            {
                // The command is created on first read and then reused, so every binding gets the
                // same instance.
                _backCommand = _backCommand ?? new MvxCommand(() =>
                {
                    // Closes only this view model and shows nothing else.
                    Close(this);
                });
                return _backCommand;
            }
        }

        public ICommand ToHomeCommand
        {
            get
            {
                _toHomeCommand = _toHomeCommand ?? new MvxCommand(() =>
                {
                    // Opens the main view without closing this one.
                    ShowViewModel<MainViewModel>();
                });

                return _toHomeCommand;
            }
        }

        /// <summary>
        /// url must be non-null, because Contains is called on it. Matching is by plain substring,
        /// so order decides overlaps: a URL that contains both the calendar path and a fetus path
        /// returns All.
        /// </summary>
        public ChildListMode ShouldInitChildListBar(String url)
        {
            // Each API path goes through CommonUtil.builder before matching, so the URL is
            // compared with that result and not with the raw constant.
            string tempCalender = CommonUtil.builder(Api.ApiUrl.ApiCalenderUrl);
            if (url.Contains(tempCalender))
            {
                return ChildListMode.All;
            }

            string tempFetus = CommonUtil.builder(Api.ApiUrl.ApiFetusUrl);
            string tempBirthregister = CommonUtil.builder(Api.ApiUrl.ApiBirthRegesiterlUrl);
            string tempRecommendFetus = CommonUtil.builder(Api.ApiUrl.ApiRecommendFetusUrl);
            string tempMaternitygraph = CommonUtil.builder(Api.ApiUrl.ApiMaternitygraphUrl);
            string tempFetusGraph = CommonUtil.builder(Api.ApiUrl.ApiFetusgraphUrl);
            string tempfetusMh = CommonUtil.builder(Api.ApiUrl.ApiFetusMhUrl);
            string tempfetusMhDental = CommonUtil.builder(Api.ApiUrl.ApiFetusMhDentallUrl);

            // Any one of the seven fetus-related paths is enough to select Fetus.
            if (url.Contains(tempFetus)
                || url.Contains(tempBirthregister)
                || url.Contains(tempRecommendFetus)
                || url.Contains(tempMaternitygraph)
                || url.Contains(tempFetusGraph)
                || url.Contains(tempfetusMh)
                || url.Contains(tempfetusMhDental))
            {
                return ChildListMode.Fetus;
            }

            string tempInfant = CommonUtil.builder(Api.ApiUrl.ApiInfantUrl);
            string tempbirth = CommonUtil.builder(Api.ApiUrl.ApibirthViewUrl);
            string tempRecommendChild = CommonUtil.builder(Api.ApiUrl.ApiRecommendChildUrl);
            string tempInfantGraph = CommonUtil.builder(Api.ApiUrl.ApiInfantGraphUrl);
            string tempInfantMh= CommonUtil.builder(Api.ApiUrl.ApiInfantMhUrl);
            string tempVacrecord= CommonUtil.builder(Api.ApiUrl.ApiVacrecordUrl);
            string tempVacrecordList= CommonUtil.builder(Api.ApiUrl.ApiVacrecordListUrl);
            // Reached only when neither the calendar path nor any fetus path matched.
            if (url.Contains(tempInfant)
                || url.Contains(tempbirth)
                || url.Contains(tempRecommendChild)
                || url.Contains(tempInfantGraph)
                || url.Contains(tempInfantMh)
                || url.Contains(tempVacrecord)
                || url.Contains(tempVacrecordList))
            {
                return ChildListMode.Infant;
            }
            // Returned when none of the fifteen paths occurs in the URL.
            return ChildListMode.None;
        }

        public void GotoCalendar(String url)
        {
            //"https://www.handbook-service.example/Calendar/Index/?Date=2017-07-10"
            int i = url.IndexOf("Date=", StringComparison.OrdinalIgnoreCase);
            // IndexOf returns -1 when "Date=" is absent, and the match is ordinal and ignores
            // case, so "date=" also counts. Because the test is i > 0 and not i >= 0, a URL that
            // begins with "Date=" is also ignored.
            if (i > 0)
            {
                // Skips the five characters of "Date=" and keeps the rest of the string. For
                // "...?Date=X&y=1" the value is "X&y=1", because later query parameters are not
                // cut off.
                string date = url.Substring(i + 5);
                ShowViewModel<CalendarViewModel>(new { initDate = date });
            }
        }

        public void BackToCalendarView()
        {
            // Uses the device's local date in yyyy-MM-dd form as initDate, the same parameter name
            // GotoCalendar passes.
            string date = DateTime.Today.ToString("yyyy-MM-dd");
            ShowViewModel<CalendarViewModel>(new { initDate = date });
        }

    }
}
