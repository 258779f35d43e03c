using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Acr.Settings;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Xamarin.Auth;
using GarviDor.Core.Enums;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.Models.Enums;
using GarviDor.Core.Models.NonPersistent;
using GarviDor.Core.ViewModels.Messages;
namespace GarviDor.Core.ViewModels
{
	/// <summary>
	/// Adds analytics cookie storage, a sync notice and URL-based navigation on top of the
	/// data-sync view model.
	/// </summary>
	public class BaseValsatoViewModel : BaseDataSyncViewModel
	{
		IGAForWebViewService _gAForWebViewService;
		public BaseValsatoViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger, IGAForWebViewService gAForWebViewService) : base(dataSyncService, scheduleService, messenger)
		{
			_gAForWebViewService = gAForWebViewService;
		}

		/// <summary>
		/// Each cookie property reads from and writes to the service under its own fixed key.
		/// </summary>
		public Cookie GACookie
		{
			get { return _gAForWebViewService.LoadSavedGACookieIfExists(GAForWebViewService.GAForWebGAKey); }
			set { _gAForWebViewService.SaveGACookieValue(GAForWebViewService.GAForWebGAKey, value); }
		}
		public Cookie GIDCookie
		{
			get { return _gAForWebViewService.LoadSavedGACookieIfExists(GAForWebViewService.GAForWebGIDKey); }
			set { _gAForWebViewService.SaveGACookieValue(GAForWebViewService.GAForWebGIDKey, value); }
		}
		public Cookie GATCookie
		{
			get { return _gAForWebViewService.LoadSavedGACookieIfExists(GAForWebViewService.GAForWebGATKey); }
			set { _gAForWebViewService.SaveGACookieValue(GAForWebViewService.GAForWebGATKey, value); }
		}

		/// <summary>
		/// Subscribers hear about the sync only on OK or Unauthorized. Other results return without
		/// a message.
		/// </summary>
		public async override Task<HttpResultEnum> DataSync(SyncTypeEnum syncType = SyncTypeEnum.ForceSync)
		{
			var isSyncSucceeded = await base.DataSync (syncType);
			// Unauthorized is published as well, so listeners still react, for example by
			// returning to login.
			if (isSyncSucceeded == HttpResultEnum.OK || isSyncSucceeded == HttpResultEnum.Unauthorized)
			{
				_messenger.Publish<DataSyncMessage> (new DataSyncMessage (this));
			}
			return isSyncSucceeded;
		}

		/// <summary>
		/// The site root and home/index match exactly, ignoring case. Dashboard pages match by
		/// prefix. A fetus dashboard URL counts only when it has no "childID" in it.
		/// </summary>
		public bool ShouldGotoMainView(string url)
        {
			if (url.Equals("https://www.handbook.example/", System.StringComparison.OrdinalIgnoreCase)
				||url.Equals("https://www.handbook.example/home/index", System.StringComparison.OrdinalIgnoreCase)
				|| url.StartsWith(ValsatoDefine.ApplicationBaseURL + ValsatoDefine.HomeHasChildUrl, System.StringComparison.OrdinalIgnoreCase)
				|| (url.StartsWith(ValsatoDefine.ApplicationBaseURL + ValsatoDefine.HomeHasFetusUrl, System.StringComparison.OrdinalIgnoreCase)
						&& !url.Contains("childID"))
			   )
			{
				_messenger.Publish<GotoMainViewMessage>(new GotoMainViewMessage(this, true));
				return true;
			}
			return false;
		}

		public void GotoCalendar(string url)
        {
			// The date is everything after the first "Date=", so any query parameters after it are
			// passed along too. An index of 0 is skipped, so a URL that starts with "Date=" does
			// nothing.
			int indexOfDate = url.IndexOf("Date=", System.StringComparison.OrdinalIgnoreCase);
			if (indexOfDate > 0)
			{
				// Skip the 5 characters of "Date=".
				var date = url.Substring(indexOfDate + 5);
				ShowViewModel<CalendarViewModel>(new { selectedDate = date });
			}
		}

		public void RemoveOldLoginType()
        {
			Settings.Local.Remove(ValsatoDefine.SettingServiceKey_OldLoginType);
		}

		public string GetAppVersion()
		{
			var fileUtil = Mvx.Resolve<IFileUtil>();
			return fileUtil.LocalAppVersion();
		}
	}
}
