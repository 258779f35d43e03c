/*
 * Keeps a three-page window of local-government schedule days around a selected date. Init parses
 * the date and asks IScheduleService for neighbouring schedule days. It then builds one detail
 * view model per day, and each one loads its own records.
 */
using System;
using System.Collections.Generic;
using GarviDor.Core.Enums;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using MvvmCross.Platform;
namespace GarviDor.Core.ViewModels
{
	public class LGDailyScheduleViewModel : BaseViewModel
	{
		IScheduleService _scheduleService;

		List<LGDailyDetailScheduleViewModel> _dailyDetailScheduleViewModelList;

		DateTime _selectedDate;

		public LGDailyScheduleViewModel(IScheduleService scheduleService)
		{
			_scheduleService = scheduleService;
		}
		/// <summary>
		/// Offsets are steps through GetLGScheduleDay, not calendar days. With no next day the
		/// pages use -2, -1, 0, so the selected day is last. With no previous day they use 0, 1, 2.
		/// Otherwise, including when neither neighbour exists, they use -1, 0, 1.
		/// </summary>
		public void Init(string selectedDate)
		{
			_selectedDate = DateUtil.DateFromYyyyMMddSlashString (selectedDate);
			_dailyDetailScheduleViewModelList = new List<LGDailyDetailScheduleViewModel> ();
			bool canGoForward = CanScroll(_selectedDate, 1);
			bool canGoBack = CanScroll(_selectedDate, -1);
			if (!canGoForward && canGoBack)
			{
				for (int i = 0; i < 3; i++)
				{
					LGDailyDetailScheduleViewModel detailViewModel = Mvx.IocConstruct<LGDailyDetailScheduleViewModel> ();
					RefreshDailySchedule (detailViewModel, _selectedDate, i - 2);
					_dailyDetailScheduleViewModelList.Add(detailViewModel);

				}
				return;
			}
			if (canGoForward && !canGoBack)
			{
				for (int i = 0; i < 3; i++)
				{
					LGDailyDetailScheduleViewModel detailViewModel = Mvx.IocConstruct<LGDailyDetailScheduleViewModel> ();
					RefreshDailySchedule (detailViewModel, _selectedDate, i);
					_dailyDetailScheduleViewModelList.Add(detailViewModel);
				}
				return;
			}

			for (int i = 0; i < 3; i++)
			{
				LGDailyDetailScheduleViewModel detailViewModel = Mvx.IocConstruct<LGDailyDetailScheduleViewModel> ();
				RefreshDailySchedule (detailViewModel, _selectedDate, i - 1);
				_dailyDetailScheduleViewModelList.Add (detailViewModel);
			}
		}

		public List<LGDailyDetailScheduleViewModel> DailyDetailScheduleViewModelList
		{
			get{ return _dailyDetailScheduleViewModelList; }
			set{ _dailyDetailScheduleViewModelList = value; }
		}

		/// <summary>
		/// Setting it only replaces the field; the page list is not rebuilt and no change
		/// notification is raised.
		/// </summary>
		public DateTime SelectedDate { get { return _selectedDate; } set { if (_selectedDate != value) _selectedDate = value; } }

		/// <summary>
		/// GetLGScheduleDay's result is parsed; a parsed year of 1, the year of DateTime.MinValue,
		/// means there is no schedule day at that offset.
		/// </summary>
		public bool CanScroll(DateTime date, int index)
		{
			string newDate = _scheduleService.GetLGScheduleDay(date, index);
			DateTime calcDate = DateUtil.DateFromYyyyMMddSlashString (newDate);
			if (calcDate.Year == 1) {
				return false;
			}
			return true;
		}

		public void RefreshDailySchedule(LGDailyDetailScheduleViewModel viewModel, DateTime date, int index)
		{
			string newDate = _scheduleService.GetLGScheduleDay(date, index);
			DateTime calcDate = DateUtil.DateFromYyyyMMddSlashString (newDate);
			viewModel.Date = calcDate;
			viewModel.GetDateScheduleRecord ();
		}

		public List<string> GetDateList()
		{
			var result = TryReadDB(() => { return _scheduleService.FindLGScheduleDateList(); });
			if (result.Success)
			{
				return result.Value;
			}
			return new List<string>();
		}
		public bool IsScheduleExist()
		{
			List<Schedule> scheduleList = new List<Schedule>();
			// The lookup key is the selected date in yyyy/MM/dd form; a failed read, a null list
			// or an empty list all count as no schedule.
			var result = TryReadDB((() => { return _scheduleService.FindLGSchedulesByDate (_selectedDate.ToString("yyyy/MM/dd"));}));
			if(result.Success){
				scheduleList = result.Value;
			}
			if (scheduleList == null || scheduleList.Count == 0) {
				return false;
			}
			return true;
		}
		public void BackToMainView()
		{
			ShowViewModel<MainViewModel>();
		}
	}
}
