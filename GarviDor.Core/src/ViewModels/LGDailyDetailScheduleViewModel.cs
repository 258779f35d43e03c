/*
 * Drives a single-day schedule screen. Init turns the selected date string into Date and loads
 * that day's grouped schedule entries from the schedule service into ScheduleList. SelectCommand
 * and the Open...Action delegates each build a portal page address from the ids passed to them,
 * then navigate to LGWebViewModel with a url and a title. SaveMemoAction forwards to SaveMemo with
 * the current Date; SaveMemo registers the memo remotely first and writes it to local storage only
 * if that call reports success. Each command and delegate is created on first access and reused
 * afterwards, so Date is read when it runs, not when it was created.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using MvvmCross.Platform;

namespace GarviDor.Core.ViewModels
{
    public class LGDailyDetailScheduleViewModel : BaseDataSyncViewModel
    {
        /// <summary>
        /// The day this screen shows. Init sets it, and the memo and navigation delegates read it
        /// each time they run, so changing it redirects all of them.
        /// </summary>
        private DateTime _date;

        /// <summary>
        /// Stays null until a read succeeds. A failed read leaves the previous value in place.
        /// </summary>
        private List<LGDailyScheduleGroup> _scheduleList;

        public LGDailyDetailScheduleViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger)
            : base(dataSyncService, scheduleService, messenger)
        {
        }

        /// <summary>
        /// The parsed Date is what the load uses, so these two lines must stay in this order.
        /// </summary>
        public void Init(string selectedDate)
        {
            Date = DateUtil.DateFromYyyyMMddSlashString(selectedDate);
            GetDateScheduleRecord();
        }

        /// <summary>
        /// A plain backing-field property. No change notification is raised here, so bound views
        /// are not told when it changes.
        /// </summary>
        public DateTime Date
        {
            get { return this._date; }
            set { this._date = value; }
        }

        /// <summary>
        /// Like Date, assigning this raises no change notification from this class.
        /// </summary>
        public List<LGDailyScheduleGroup> ScheduleList
        {
            get { return this._scheduleList; }
            set { this._scheduleList = value; }
        }

        private MvxCommand<LGDailyScheduleContent> _selectCommand;

        public ICommand SelectCommand
        {
            get
            {
                // Built once on first get and then cached. The switch compares the item's
                // ScheduleType, as an int, against DailyScheduleTypeEnum values. A type that
                // matches no case does nothing.
                _selectCommand = _selectCommand ??
                                 new MvxCommand<LGDailyScheduleContent>((item) =>
                                 {
                                     switch (item.ScheduleType)
                                     {
                                         // イベント
                                         case (int) Enums.DailyScheduleTypeEnum.EventItem:
                                             {
                                                 var url =
                                                     string.Format(
                                                         "https://www.childcare-portal.example/EventReservation/Detail?scheduleId={0}",
                                                         item.Id);
                                                 // The property names url and title of the anonymous
                                                 // object become the navigation parameters
                                                 // LGWebViewModel receives.
                                                 ShowViewModel<LGWebViewModel>(new {url, title = "イベント詳細"});
                                             }
                                             break;

                                         // 乳幼児健診
                                         case (int) Enums.DailyScheduleTypeEnum.InfantMedicalExamItem:
                                             {
                                                 // The path carries the child id first, then the item
                                                 // id.
                                                 var url =
                                                     string.Format(
                                                         "https://www.childcare-portal.example/InfantMedicalExamination/Detail/{0}/{1}",
                                                         item.ChildId, item.Id);
                                                 ShowViewModel<LGWebViewModel>(new { url, title = "乳幼児健診" });
                                             }
                                             break;

                                         // かかりつけ医スケジュール
                                         case (int)Enums.DailyScheduleTypeEnum.MaternityHealthExamItem:
                                             {
                                                 // SubTitle is used as the second path segment. A
                                                 // null or empty SubTitle means no navigation happens
                                                 // at all.
                                                 if (!string.IsNullOrEmpty(item.SubTitle))
                                                 {
                                                     var url =
                                                         string.Format(
                                                             "https://www.childcare-portal.example/MhSchedule/HospitalDetail/{0}/{1}",
                                                             item.ChildId, item.SubTitle);
                                                     ShowViewModel<LGWebViewModel>(new { url, title = "かかりつけ医詳細" });
                                                 }
                                             }
                                             break;
                                     }
                                 });
                return _selectCommand;
            }
        }

        /// <summary>
        /// Runs the schedule-service query through TryReadDB and assigns ScheduleList only when the
        /// wrapped result reports Success. For example, a failed read keeps whatever list was
        /// loaded before.
        /// </summary>
        public void GetDateScheduleRecord()
        {
            var result = TryReadDB(() => _scheduleService.GetLGDailyScheduleGroup(this.Date));
            if (result.Success)
            {
                ScheduleList = result.Value;
            }
        }

        private Action<string, string> _saveMemoAction;
        public Action<string, string> SaveMemoAction
        {
            get
            {
                // Takes a schedule id and the memo text. Date is read through this when the
                // delegate runs. The Task returned by SaveMemo is discarded here, so callers of
                // the delegate cannot await it or see its bool.
                _saveMemoAction = _saveMemoAction ?? ((arg1, arg2) => SaveMemo(arg1, arg2, this.Date));
                return _saveMemoAction;
            }
        }

        /// <summary>
        /// Returns true only when the remote registration succeeded and the local save was issued.
        /// The loading flag is raised for the duration of the call.
        /// </summary>
        public async Task<bool> SaveMemo(string scheduleId, string memo, DateTime scheduleDate)
        {
            var isSuccess = false;
            //ローディングON
            IsConnecting = true;
            //リクエスト作成
            var request = new CalendarMemoRequest { Date = scheduleDate, Memo = memo };
            // The request carries only the date and the memo. scheduleId is used solely for the
            // local save below.
            var result = await _dataSyncService.RegisterCalendarMemo(request, AccessToken);
            if (result.Status)
            {
                // Local storage is reached only after the server accepts the memo. The date is
                // stored as a string in the yyyy/MM/dd pattern: four-digit year, then two-digit
                // month and two-digit day.
                _scheduleService.SaveMemo(scheduleId, memo, scheduleDate.ToString("yyyy/MM/dd"));
                isSuccess = true;
            }
            else
            {
                // On failure a confirm dialog with an empty title is shown, and its callback does
                // nothing.
                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "メモ登録に失敗しました", () => { });
            }
            //ローディングOFF
            IsConnecting = false;
            // IsConnecting has been cleared on both the success and the failure path before this
            // return.
            return isSuccess;
        }

        private Action<string> _openInputScheduleViewAction;
        public Action<string> OpenInputScheduleViewAction
        {
            get
            {
                // x fills the path segment of the next-schedule page. The web view title is the
                // current Date formatted as yyyy/MM/dd.
                _openInputScheduleViewAction = _openInputScheduleViewAction ??
                                               (x =>
                                                   ShowViewModel<LGWebViewModel>(new
                                                   {
                                                       url =
                                                           string.Format(
                                                               "https://www.childcare-portal.example/vaccinationschedule/NextSchedule/{0}",
                                                               x),
                                                       title = this.Date.ToString("yyyy/MM/dd")
                                                   }));
                return _openInputScheduleViewAction;
            }
        }

        private Action<string, string, string, int> _openMhScheduleEditViewAction;
        public Action<string, string, string, int> OpenMhScheduleEditViewAction
        {
            get
            {
                _openMhScheduleEditViewAction = _openMhScheduleEditViewAction ??
                                               ((x, y, z, a) =>
                                               {
                                                   // a selects the page. 0 opens the edit page, with x
                                                   // and z in the path and y as the id query value. Any
                                                   // other value opens the detail page, with y in the
                                                   // path and x as fetusId. Both keep isBack=True in
                                                   // the query.
                                                   if (a == 0)
                                                   {
                                                       ShowViewModel<LGWebViewModel>(new
                                                       {
                                                           url =
                                                               string.Format(
                                                                   "https://www.childcare-portal.example/MhSchedule/Edit/{0}/{1}?id={2}&isBack=True",
                                                                   x, z, y),
                                                           title = "健診日の予定　編集"
                                                       });
                                                   }
                                                   else {
                                                       ShowViewModel<LGWebViewModel>(new
                                                       {
                                                           url =
                                                               string.Format(
                                                                   "https://www.childcare-portal.example/mh/Detail/{0}?fetusId={1}&isFromLG=False&isBack=True",
                                                                   y, x),
                                                           title = "妊婦健診の記録　詳細"
                                                       });
                                                   }
                                               });
                return _openMhScheduleEditViewAction;
            }
        }

        private Action<string> _openChangeScheduleViewAction;
        public Action<string> OpenChangeScheduleViewAction
        {
            get
            {
                // Same pattern as OpenInputScheduleViewAction, but x goes into the Index page
                // path. The title is again the current Date as yyyy/MM/dd.
                _openChangeScheduleViewAction = _openChangeScheduleViewAction ??
                                                (x =>
                                                    ShowViewModel<LGWebViewModel>(new
                                                    {
                                                        url =
                                                            string.Format(
                                                                "https://www.childcare-portal.example/vaccinationschedule/Index/{0}",
                                                                x),
                                                        title = this.Date.ToString("yyyy/MM/dd")
                                                    }));
                return _openChangeScheduleViewAction;
            }
        }
    }
}
