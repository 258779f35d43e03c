/*
 * Drives the home screen by exposing the selected child's age, pregnancy figures, useful info,
 * anniversaries and record menu as bindable properties, and by raising change notifications so the
 * view stays in step. Start and ReloadData assign SelectedChildId, which loads ChildDetail from
 * the child service. The ChildDetail setter then raises every derived property and publishes the
 * child's name over the messenger. Whether the useful info has been read, and the text last seen,
 * are kept per child id in two local settings dictionaries. Record menu entries hold actions that
 * set Request and call SendRequest, while the other commands open view models or publish messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GarviDor.Core.Http;
using GarviDor.Core.Models.Params;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Models.Logic;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.ViewModels.Common;
using GarviDor.ViewModels.Messages;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using Xamarin.Auth;
using GarviDor.Services;

using Settings = Acr.Settings.Settings;
using GarviDor.Core.Infrastructure;

namespace GarviDor.Core.ViewModels
{
    public class HomeViewModel : BaseMainViewModel
    {
        private readonly IAnniversaryService _anniversaryService;
        /// <summary>
        /// Holds the same messenger that is also passed to the base constructor; it publishes the
        /// child-name and switch-view messages, while OnRecordItemClicked publishes through the
        /// base's _messenger.
        /// </summary>
        private readonly IMvxMessenger _mvxMessenger;
        private readonly IMyPlanService _myPlanService;
        private readonly INoticeService _noticeService;

		#region MyPlanLink
		/// <summary>
		/// Holds the unread count as text; ShouldShowNoticeCount and ShouldShowNoticeBar parse it
		/// back with int.Parse, so once Start has set it, it must stay an integer string.
		/// </summary>
		private string _noticeCount;
		private bool _isUsefulInfoOver;
		private Age _childDetail;
        private bool _isShowNoticeView;
        
        /// <summary>
        /// Queried from the service on every read rather than cached, so raising MyPlan after a
        /// child change makes the view fetch the plan for the new current child.
        /// </summary>
        public MyPlan MyPlan => _myPlanService.FindMyPlanByChildId(CurrentChild.ChildId);

        /// <summary>
        /// True only when the setting is on, LGCode equals MyPlanLinkInfo.MyPlanSupportedLGCode,
        /// the user is logged in, a child exists and the plan text is non-empty.
        /// </summary>
        public bool ShouldShowMyPlanLink => SettingsManager.Settings.ShowMyPlan &&
                                    LGCode.Equals(MyPlanLinkInfo.MyPlanSupportedLGCode) &&
                                    IsLoggedIn && IsExistChild &&
                                    !string.IsNullOrEmpty(MyPlan?.Plan);

        public MyPlanForRandom MyPlanForRandom { get; set; }

        /// <summary>
        /// Must run before ShouldShowMyPlanFBLink is read, because that property reads
        /// MyPlanForRandom.Plan directly without a null check on MyPlanForRandom.
        /// </summary>
        public void GetMyPlanForRandom()
        {
            MyPlanForRandom = _myPlanService.FindMyPlanFBByChildId(CurrentChild.ChildId);
        }

        public bool ShouldShowMyPlanFBLink => IsLoggedIn && IsExistChild && !string.IsNullOrEmpty(MyPlanForRandom.Plan);
        #endregion

        /// <summary>
        /// Most services are handed to the base class; only the anniversary, plan and notice
        /// services and the messenger are stored here.
        /// </summary>
        public HomeViewModel(
            IDataSyncService dataSyncService,
			IScheduleService scheduleService,
			IChildService childService,
			IMvxMessenger messenger,
			ILGCodeService lgCodeService,
            IAnniversaryService anniversaryService,
            IMyPlanService myPlanService,
            INoticeService noticeService,
            IGAForWebViewService gAForWebViewService
        ) : base(dataSyncService, scheduleService, childService, lgCodeService, messenger, gAForWebViewService)
        {
            _anniversaryService = anniversaryService;
            _mvxMessenger = messenger;
            _myPlanService = myPlanService;
            _noticeService = noticeService;
		}

        public override void Start()
        {
            base.Start();
            // Assigning the stored id back through SelectedChildId is what loads ChildDetail and
            // raises the derived properties; with no child there is no detail to load.
            if (IsExistChild)
            {
                SelectedChildId = MainViewSelectedChildId;
            }
            // Stored as text; ShouldShowNoticeBar treats a value of -1 as a signal to hide the
            // bar.
            NoticeCount = _scheduleService.GetNotReadCount().ToString();
            // Starts in the over state, so ShouldShowUsefulInfoOver is true and
            // ShouldShowUsefulInfoFit is false until something changes it.
            IsUsefulInfoOver = true;
            // Index 0 is the menu for a born child and index 1 the menu for an unborn one, and
            // RecordContentsList picks between them with IsBorn. MemorialDay appears in both lists
            // as two separate instances.
            _recordContentsListRepository = new List<List<RecordItemContent>>
            {
                new List<RecordItemContent>
                {
                    InjectionManage(),
                    GrowthGraphCurve(),
                    ChildHealthRecord(),
                    MemorialDay(),
                },
                new List<RecordItemContent>
                {
                    WeightGraph(),
                    FetusHealthRecord(),
                    FetusGraphCurve(),
                    ToothRecord(),
                    MemorialDay(),
                }
            };
        }

        public string NoticeCount
        {
            get { return _noticeCount; }
            // The two visibility properties parsed from this text have no setters of their own, so
            // they are raised here along with NoticeCount itself.
            set
            {
                _noticeCount = value;
                RaisePropertyChanged(() => NoticeCount);
                RaisePropertyChanged(() => ShouldShowNoticeBar);
                RaisePropertyChanged(() => ShouldShowNoticeCount);
            }
        }

        public bool IsUsefulInfoOver
        {
            get { return _isUsefulInfoOver; }
            // Only the Fit and Over properties are raised, since nothing else here reads
            // IsUsefulInfoOver.
            set
            {
                _isUsefulInfoOver = value;
                RaisePropertyChanged(() => ShouldShowUsefulInfoFit);
                RaisePropertyChanged(() => ShouldShowUsefulInfoOver);
            }
        }

        public virtual Age ChildDetail
        {
            get { return _childDetail; }
            // Every property derived from the child or its age is raised here, so any new derived
            // property must be added to this list or the view will not refresh it on a child
            // change. The name message goes out after the field is stored.
            set
            {
                _childDetail = value;
                RaisePropertyChanged(() => Name);
                RaisePropertyChanged(() => IsBorn);
                RaisePropertyChanged(() => Years);
                RaisePropertyChanged(() => Months);
                RaisePropertyChanged(() => Days);
                RaisePropertyChanged(() => TotalDays);
                RaisePropertyChanged(() => PregnancyStatusFrontPart);
                RaisePropertyChanged(() => PregnancyStatusLastPart);
                RaisePropertyChanged(() => UsefulInfo);
                RaisePropertyChanged(() => IsNotLoggedIn);
                RaisePropertyChanged(() => IsNotExistChild);
                RaisePropertyChanged(() => ShouldShowUsefulInfo);
                RaisePropertyChanged(() => ShouldShowUsefulInfoNewIcon);
                RaisePropertyChanged(() => ShouldShowUsefulInfoFit);
                RaisePropertyChanged(() => ShouldShowUsefulInfoOver);
                RaisePropertyChanged(() => MyPlan);
                RaisePropertyChanged(() => ShouldShowMyPlanLink);
                RaisePropertyChanged(() => IsShowZenleroButton);
                RaisePropertyChanged(() => ZenleroGuideUrl);
                RaisePropertyChanged(() => ShouldShowFetusBirthRegisterButton);
                _mvxMessenger.Publish(new ChildNameUpdatedMessage(this, Name));
            }
        }

        public string SelectedChildId
        {
            get
            {
                // Reads and writes the base's MainViewSelectedChildId, so this property and the
                // base always agree.
                return MainViewSelectedChildId;
            }

            set
            {
                // Assigning the same id again still reloads the detail; Start and ReloadData
                // depend on this to refresh the current child.
                MainViewSelectedChildId = value;
                ChildDetail = _childService.GetChildDetail(CurrentChild);
                RaisePropertyChanged(() => CurrentChild);
            }
        }

        /// <summary>
        /// Asked of the notice service on every read; nothing here caches the result.
        /// </summary>
        public bool IsShowNoticeView => _noticeService.GetIsShowNotice();

        /// <summary>
        /// Parses Years, so ChildDetail must already be loaded. For example, Years "15" can show
        /// the button and "16" hides it; LGCode must also equal the fixed code.
        /// </summary>
        public bool IsShowZenleroButton =>
            SettingsManager.Settings.ShowChildRaisingSiteLink &&
            IsLoggedIn &&
            LGCode.Equals("01214") &&
            IsExistChild && int.Parse(Years) < 16;

        /// <summary>
        /// Picks a guide page by stage: ChildType 0 (not born) gives 01, age 0–2 gives 02, 3–5
        /// gives 03 and 6–15 gives 04. For example, Years "4" gives 03. Age 16 or over returns
        /// null, which matches IsShowZenleroButton being false there.
        /// </summary>
        public string ZenleroGuideUrl
        {
            get
            {
                // Checked before Years, so an unborn child always gets the first page whatever
                // Years holds.
                if (CurrentChild.ChildType == 0)
                {
                    return string.Format("https://guide.example/ChildState/Detail/{0}", "01");
                }

                if (int.Parse(Years) < 3)
                {
                    return string.Format("https://guide.example/ChildState/Detail/{0}", "02");
                }

                if (int.Parse(Years) < 6)
                {
                    return string.Format("https://guide.example/ChildState/Detail/{0}", "03");
                }

                if (int.Parse(Years) < 16)
                {
                    return string.Format("https://guide.example/ChildState/Detail/{0}", "04");
                }

                return null;
            }
        }

        public string Name => CurrentChild.Name;

		/// <summary>
		/// Years, Months and Days turn ChildDetail numbers into text; IsShowZenleroButton and
		/// ZenleroGuideUrl parse Years back into an int.
		/// </summary>
		public string Years => ChildDetail.Years.ToString();

        public string Months => ChildDetail.Months.ToString();

        public string Days => ChildDetail.Days.ToString();

        public string TotalDays
        {
            get
            {
                // An unborn child shows ChildDetail.DaysAway formatted by FetusDaysAway, and a
                // born child shows ChildDetail.TotalDays formatted by ChildTotalDays.
                if (!IsBorn)
                {
                    return FormatUtil.FetusDaysAway(ChildDetail.DaysAway);
                }
                else
                {
                    return FormatUtil.ChildTotalDays(ChildDetail.TotalDays);
                }
            }
        }

        /// <summary>
        /// The weeks are shown as a plain number, while the month part is formatted by FormatUtil
        /// from PregnancyMonths.
        /// </summary>
        public string PregnancyStatusFrontPart => ChildDetail.PregnancyWeeks.ToString();

        public string PregnancyStatusLastPart => FormatUtil.PregnancyStatusLastPart(ChildDetail.PregnancyMonths);

        public string UsefulInfo => CurrentChild.UsefulInfo;

        /// <summary>
        /// ChildType 1 means born and 0 means not yet born. The same values are used in
        /// AnniversaryContents and ZenleroGuideUrl.
        /// </summary>
        public bool IsBorn => 1.Equals(CurrentChild.ChildType);

        /// <summary>
        /// Text that is only whitespace counts as no info, so the section stays hidden.
        /// </summary>
        public bool ShouldShowUsefulInfo => !string.IsNullOrWhiteSpace(UsefulInfo);

        public bool ShouldShowUsefulInfoNewIcon => !IsUsefulInfoRead;

        /// <summary>
        /// Fit and Over are always opposites of each other, so the view shows exactly one of the
        /// two layouts.
        /// </summary>
        public bool ShouldShowUsefulInfoFit => !IsUsefulInfoOver;

        public bool ShouldShowUsefulInfoOver => IsUsefulInfoOver;

        /// <summary>
        /// Parses NoticeCount on each read; a count of 0 or -1 hides the badge.
        /// </summary>
        public bool ShouldShowNoticeCount => int.Parse(NoticeCount) > 0;

        /// <summary>
        /// For a logged-in user the bar shows unless the count is -1; a count of 0 still shows the
        /// bar, but without the badge.
        /// </summary>
        public bool ShouldShowNoticeBar => IsLoggedIn && !int.Parse(NoticeCount).Equals(-1);

        /// <summary>
        /// Shown only when more than one child exists, so there is another child to switch to.
        /// </summary>
        public bool ShouldShowChildListBar => IsExistChild && MainViewChildsList.Count > 1;

        /// <summary>
        /// For example, an unborn child at 22 weeks or more shows the button, while the same child
        /// at 21 weeks does not; a born child never does.
        /// </summary>
        public bool ShouldShowFetusBirthRegisterButton => IsExistChild && ChildDetail.PregnancyWeeks >= 22 && !IsBorn;

        /// <summary>
        /// Read flags for all children share one settings dictionary keyed by child id. A missing
        /// dictionary, a missing key or no current child all read as false, which shows the new
        /// icon.
        /// </summary>
        public bool IsUsefulInfoRead
        {
            get
            {
                if(CurrentChild == null || CurrentChild.ChildId == null)
                {
                    return false;
                }
                
                //端末保存内容：ID
                string key = CurrentChild.ChildId;
                //Idを条件にしてディクショナリから読みました選択情報を取得する
                Dictionary<string, bool> UsefulInformationReadValue = Settings.Local.Get<Dictionary<string, bool>>("UsefulInformationRead");

                return UsefulInformationReadValue != null && UsefulInformationReadValue.ContainsKey(key) && UsefulInformationReadValue[key];
            }
            set
            {
                // Without a current child nothing is stored and the assignment has no effect.
                if (CurrentChild == null || CurrentChild.ChildId == null)
                {
                    return;
                }

                //端末保存内容：ID
                string key = CurrentChild.ChildId;
                //Idを条件にしてディクショナリから読みました選択情報を取得する
                Dictionary<string, bool> UsefulInformationReadValue = Settings.Local.Get<Dictionary<string, bool>>("UsefulInformationRead");
                // The first write creates the dictionary. Later writes reload the whole
                // dictionary, change one entry and save it all back, so the other children's
                // entries are kept.
                if(UsefulInformationReadValue == null)
                {
                    UsefulInformationReadValue = new Dictionary<string, bool>();
                }
          
                //読みました情報更新する
                UsefulInformationReadValue[key] = value;
                Settings.Local.Set("UsefulInformationRead", UsefulInformationReadValue);
            }
        }

        public void ReadUsefulInfoDetail()
        {
            // The IsUsefulInfoRead setter raises nothing, so the icon property has to be raised
            // here explicitly.
            IsUsefulInfoRead = true;
            RaisePropertyChanged(() => ShouldShowUsefulInfoNewIcon);
        }

        /// <summary>
        /// Compares the current UsefulInfo with the text last seen for this child, stored in a
        /// second settings dictionary. When the text is new or has changed, it saves the text,
        /// clears the read flag and sets the over state, so the new icon appears again.
        /// </summary>
        public void CheckUsefulInfoContent()
        {
            if (CurrentChild == null || CurrentChild.ChildId == null)
            {
                return;
            }

            //端末保存内容：ID
            string key = CurrentChild.ChildId;
            //Idを条件にしてディクショナリから読みました入力内容を取得する
            Dictionary<string, string> UsefulInformationContentValue = Settings.Local.Get<Dictionary<string, string>>("UsefulInformationContent");
            if (UsefulInformationContentValue == null)
            {
                UsefulInformationContentValue = new Dictionary<string, string>();
            }
            // For example, a first visit with no saved entry counts as changed, and so does any
            // edit to the text; identical text leaves everything as it is.
            if (!UsefulInformationContentValue.ContainsKey(key) || UsefulInformationContentValue[key] != UsefulInfo)
            {
                UsefulInformationContentValue[key] = UsefulInfo;
                IsUsefulInfoRead = false;
                IsUsefulInfoOver = true;
                Settings.Local.Set("UsefulInformationContent", UsefulInformationContentValue);

                RaisePropertyChanged(() => ShouldShowUsefulInfoNewIcon);
            }
        }

        public List<Anniversary> AnniversaryContents
        {
            get
            {
                // Fetched from the service on each read, so the trimming and the icon prefixes
                // below are applied every time the property is read.
                List<Anniversary> anniversaries = _anniversaryService.FindById(MainViewSelectedChildId);
                //LINEリンク表示設定の場合、記念日の表示件数を2件までにする
                if (Settings.Local.Get("SettingServiceKey_IsShowSelviroLineLink", false) && anniversaries.Count > 2)
                {
                    // When the line-link setting is on, only the first two entries are kept; for
                    // example, 5 anniversaries become 2, while lists of 2 or fewer are left alone.
                    anniversaries.RemoveRange(2, anniversaries.Count - 2);
                }

                foreach (Anniversary item in anniversaries)
                {
                    // A born child gets the prefix on every icon, and an unborn child only on
                    // icons whose name does not contain taiji; other ChildType values get no
                    // prefix.
                    if ((0.Equals(CurrentChild.ChildType) && !item.IconName.Contains("taiji"))||
                        1.Equals(CurrentChild.ChildType))
                    {
                        item.IconName = "kodomo_" + item.IconName;
                    }
                }

                return anniversaries;
            }
        }

        public int RecommendCountWithoutPregnancyBirthInfo
        {
            get
            {
                // Reading AnniversaryContents queries the service again. One slot is added for the
                // line link when that setting is on; for example, 2 anniversaries plus the link
                // give 3.
                int count = AnniversaryContents.Count;
                if (Settings.Local.Get("SettingServiceKey_IsShowSelviroLineLink", false))
                {
                    count++;
                }

                return count;
            }
        }

        #region ICommand

        private MvxCommand _openBabyRegisterContentsViewCommand;

        public ICommand OpenBabyRegisterContentsViewCommand
        {
            get
            {
                // Each command is created on its first read and reused afterwards, so bindings
                // always receive the same instance.
                _openBabyRegisterContentsViewCommand = _openBabyRegisterContentsViewCommand ?? new MvxCommand(() => ShowViewModel<BabyRegisterContentsViewModel>());
                return _openBabyRegisterContentsViewCommand;
            }
        }

        private MvxCommand _openChildRegisterContentsViewCommand;

        public ICommand OpenChildRegisterContentsViewCommand
        {
            get
            {
                _openChildRegisterContentsViewCommand = _openChildRegisterContentsViewCommand ?? new MvxCommand(() => ShowViewModel<ChildRegisterContentsViewModel>());
                return _openChildRegisterContentsViewCommand;
            }
        }

		private MvxCommand _openNoticeViewCommand;

		public ICommand OpenNoticeViewCommand
		{
			get
			{
				_openNoticeViewCommand = _openNoticeViewCommand ?? new MvxCommand(() => ShowViewModel<NoticeViewModel>());
				return _openNoticeViewCommand;
			}
		}

		private MvxCommand _openLoginConfirmViewCommand;

        public ICommand OpenLoginConfirmViewCommand
        {
            get
            {
                _openLoginConfirmViewCommand = _openLoginConfirmViewCommand ?? new MvxCommand(() => ShowViewModel<LoginConfirmViewModel>());
				return _openLoginConfirmViewCommand;
			}
		}

		private MvxCommand<MenuListContent> _itemSelectdCommand;

		public ICommand ItemSelectedCommand
		{
			get
			{
				// The command simply runs the item's own action, so each menu item decides for
				// itself what happens when selected.
				_itemSelectdCommand = _itemSelectdCommand ?? new MvxCommand<MenuListContent>((item) => item.SelectAction());
				return _itemSelectdCommand;
			}
		}
		#endregion

		public override void ReloadData()
		{
			// After the base reload, the login and child-existence properties are raised first.
			// The child is then reselected to reload its detail, and the unread count is read
			// again, just as in Start.
			base.ReloadData();
			RaisePropertyChanged(() => IsLoggedIn);
			RaisePropertyChanged(() => IsNotLoggedIn);
			RaisePropertyChanged(() => IsExistChild);
			RaisePropertyChanged(() => IsNotExistChild);
			RaisePropertyChanged(() => ShouldShowUsefulInfo);
			RaisePropertyChanged(() => ShouldShowChildListBar);
            RaisePropertyChanged(() => MyPlan);
            RaisePropertyChanged(() => ShouldShowMyPlanLink);

            if (IsExistChild)
            {
                SelectedChildId = MainViewSelectedChildId;
            }
            NoticeCount = _scheduleService.GetNotReadCount().ToString();
		}

        //TwoWayBind 2019-01-07
        public UrlRequest URLRequest { get; set; }

        /// <summary>
        /// Sends whatever URLRequest holds at call time to the view layer; the view fills
        /// URLRequest through its binding before calling this.
        /// </summary>
        public void SendURLRequest()
        {
            _mvxMessenger.Publish(new SwitchViewMessage(this, URLRequest));
        }

        /// <summary>
        /// Runs the web login only when the user is logged in and no OldLoginType is stored yet. On
        /// a response with data it keeps a non-empty access token and stores the provider, which
        /// stops later calls from logging in again. A response without data stores nothing, so the
        /// next call tries again.
        /// </summary>
        public async Task GetLoginType()
        {
            //old app user has no login info for the web site, need to sync
            if (IsLoggedIn && string.IsNullOrEmpty(Settings.Local.Get<string>("OldLoginType", null))) {
                LoginResponse result = await _dataSyncService.LoginAsync(SessionIDForWEB, AccessTokenForWEB);
                if (result.Data != null)
                {
                    if (!string.IsNullOrEmpty(result.Data.AccessToken))
                    {
                        AccessToken = result.Data.AccessToken;
                    }
                    Settings.Local.Set("OldLoginType", result.Data.LoginProvider);
                }
            }
        }

        //以下HOME情報メニュー項目に関する処理==============================================================

        //項目名・項目アイコン・最終画面状態・項目クリック動作
        public void OnRecordItemClicked(RecordItemContent recordItem)
        {
            //HOMEからジャンプ先のページ（選択項目に基づいて）に変更を依頼する
            SwitchHomeToHomeWebMessage switchHomeToHomeWebMessage = new SwitchHomeToHomeWebMessage(this, recordItem.SelectAction, recordItem.RecordItemTitle);
            //他のViewModelにHOMEでの選択行動（画面変更以外）を通知する
            LeaveHomeByRecordItemMessage leaveHomeByRecordItemMessage = new LeaveHomeByRecordItemMessage(this);
            //ViewProviderに通知を送信する
            _messenger.Publish(switchHomeToHomeWebMessage);
            // The page-switch request is published first, then the notice that home is being left.
            _messenger.Publish(leaveHomeByRecordItemMessage);
        }

        private List<List<RecordItemContent>> _recordContentsListRepository;
        //出産前か出産後かに基づいて、挿し込める項目情報と挿し込み場所を決める
        public List<RecordItemContent> RecordContentsList
        {
            get
            {
                // Valid only after Start has filled the repository; IsBorn chooses list 0 for a
                // born child and list 1 for an unborn one.
                return IsBorn ? _recordContentsListRepository[0] : _recordContentsListRepository[1];
            }
        }

        //項目情報の読み方を通知する
        public void RaiseReadContentsListChanged()
        {
            // Nothing else here raises RecordContentsList, so call this when the child changes
            // between born and unborn, so the view picks up the other list.
            RaisePropertyChanged(() => RecordContentsList);
        }

        /// <summary>
        /// Holds the title, icon file name and click action of one record menu entry;
        /// OnRecordItemClicked and RecordContentSelectedCommand both run its SelectAction.
        /// </summary>
        public class RecordItemContent
        {
            public string RecordItemTitle { get; set; }
            public string RecordItemFilePath { get; set; }
            public Action SelectAction { get; set; }
        }
        private MvxCommand<RecordItemContent> _recordContentSelectedCommand;
        public ICommand RecordContentSelectedCommand => _recordContentSelectedCommand =
            _recordContentSelectedCommand ?? new MvxCommand<RecordItemContent>((item) => item.SelectAction());

        /// <summary>
        /// Each builder returns a new entry whose action sets the inherited Request to a page
        /// template with a {0} placeholder and then calls SendRequest. The placeholder is not
        /// filled here, and the other arguments are the same for every entry.
        /// </summary>
        private RecordItemContent MemorialDay()
        {
            return new RecordItemContent
            {
                RecordItemTitle = "できたよ記念日",
                RecordItemFilePath = "dekitayo",
                SelectAction = () => {
                    Request = new UrlRequest("https://records.example/Anniversary/list/{0}", false, "", false);
                    SendRequest();
                }
            };
        }

        /// <summary>
        /// Appears only in the born-child list.
        /// </summary>
        private RecordItemContent InjectionManage()
        {
            return new RecordItemContent
            {
                RecordItemTitle = "予防接種管理",
                RecordItemFilePath = "injection",
                SelectAction = () => {
                    Request = new UrlRequest("https://records.example/VaccinationManage/List/{0}", false, "", false);
                    SendRequest();
                }
            };
        }

        /// <summary>
        /// Appears only in the unborn list, next to FetusHealthRecord, ToothRecord and WeightGraph.
        /// </summary>
        private RecordItemContent FetusGraphCurve()
        {
            return new RecordItemContent
            {
                RecordItemTitle = "胎児発育曲線",
                RecordItemFilePath = "graph",
                SelectAction = () => {
                    Request = new UrlRequest("https://records.example/fetusgraph/Input/{0}", false, "", false);
                    SendRequest();
                }
            };
        }

        /// <summary>
        /// Appears only in the born-child list, next to ChildHealthRecord.
        /// </summary>
        private RecordItemContent GrowthGraphCurve()
        {
            return new RecordItemContent
            {
                RecordItemTitle = "身体発育曲線",
                RecordItemFilePath = "graph",
                SelectAction = () => {
                    Request = new UrlRequest("https://records.example/infantgraph/Input/{0}", false, "", false);
                    SendRequest();
                }
            };
        }

        private RecordItemContent FetusHealthRecord()
        {
            return new RecordItemContent
            {
                RecordItemTitle = "妊婦健診",
                RecordItemFilePath = "health",
                SelectAction = () => {
                    Request = new UrlRequest("https://records.example/mh/list/{0}", false, "", false);
                    SendRequest();
                }
            };
        }

        private RecordItemContent ChildHealthRecord()
        {
            return new RecordItemContent
            {
                RecordItemTitle = "乳幼児健診",
                RecordItemFilePath = "health",
                SelectAction = () => {
                    Request = new UrlRequest("https://records.example/ih/list/{0}", false, "", false);
                    SendRequest();
                }
            };
        }

        private RecordItemContent ToothRecord()
        {
            return new RecordItemContent
            {
                RecordItemTitle = "歯科検診",
                RecordItemFilePath = "tooth",
                SelectAction = () => {
                    Request = new UrlRequest("https://records.example/dental/list/{0}", false, "", false);
                    SendRequest();
                }
            };
        }

        private RecordItemContent WeightGraph()
        {
            return new RecordItemContent
            {
                RecordItemTitle = "体重グラフ",
                RecordItemFilePath = "bodyweight",
                SelectAction = () => {
                    Request = new UrlRequest("https://records.example/maternitygraph/Input/{0}", false, "", false);
                    SendRequest();
                }
            };
        }
        //以上HOME情報メニュー項目に関する処理==============================================================
    }

}
