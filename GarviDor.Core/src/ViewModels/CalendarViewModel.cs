/*
 * Builds the HTML shown on a calendar screen from the calendar service's graph data, and handles
 * navigation away from that screen. A view calls LoadGraphView with a date and a pixel height, and
 * the finished markup lands in HtmlString. The HtmlString setter raises a change notification only
 * when the text actually differs. Tapping a day goes through ShowDailyScheduleView.
 * ShowLoginFirstDialog tells the view whether to prompt for login first.
 */
using System;
using MvvmCross.Core.ViewModels;
using GarviDor.Core.Utils;
using System.Windows.Input;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Models;
using GarviDor.Core.Views;
using GarviDor.Core.Enums;

namespace GarviDor.Core.ViewModels {
	public class CalendarViewModel : BaseViewModel {
		// 表示に使うデータ
		private ICalendarService _calendarService;
		private IChildService _childService;
		private IScheduleService _scheduleService;

		// 初期描画の日付
		public string InitDate;

		private string _htmlString;
		public string HtmlString {
			get {
				return _htmlString;
			}
			set {
				if (_htmlString == value) {
					return;
				}
				_htmlString = value;
				this.RaisePropertyChanged(() => this.HtmlString);
			}
		}

		private MvxCommand _backCommand;
		public ICommand BackCommand {
			get {
				// The command is created on first read and reused after that, so bindings always
				// see the same instance.
				_backCommand = _backCommand ?? new MvxCommand(() => {
					this.Close(this);
				});
				return _backCommand;
			}
		}

		#region コンストラクタ
		public CalendarViewModel(ICalendarService calendarService,
								 IChildService childService,
									IScheduleService scheduleService) {
			_calendarService = calendarService;
			_childService = childService;
			_scheduleService = scheduleService;
		}
		#endregion

		public void Init(string initDate) {
			this.InitDate = initDate;
		}

		public void ShowDailyScheduleView(string date) {
			if (IsLoggedIn == false) {
				// do nothing 
				return;
			}
			// MvvmCross matches the anonymous property selectedDate to the target view model's
			// Init parameter of that name.
			ShowViewModel<LGDailyScheduleViewModel> (new { selectedDate = date } );
		}

		public void LoadGraphView(string defaultDate, int height) {
			var graph = BuildCalendarGraphHtml(defaultDate, height);
			this.HtmlString = graph.GenerateString();
		}

		/// <summary>
		/// Fetches fresh graph data on every call and overwrites its DefaultDate and Height; for
		/// example, a height of 480 is stored as "480".
		/// </summary>
		private CalendarGraph BuildCalendarGraphHtml(string defaultDate, int height) {
			var model = _calendarService.GraphData();
			model.DefaultDate = defaultDate;
			model.Height = height.ToString() ?? "";

			return new CalendarGraph {
				Model = model
			};
		}

		public void GoToLoginView() {
			ShowViewModel<LoginConfirmViewModel>();
		}

		public bool ShowLoginFirstDialog() {
			var localChildren = _childService.FindAllChildren();
			// Returns true only when no successful sync is recorded and no child is stored locally
			// (null or empty list). The flag is saved as bool text and defaults to "False" when
			// absent.
			return (!Convert.ToBoolean(Acr.Settings.Settings.Local.Get<string>("SettingServiceKey_DataSyncSucceed", false.ToString())) && (localChildren == null || localChildren.Count == 0));
		}
	}
}
