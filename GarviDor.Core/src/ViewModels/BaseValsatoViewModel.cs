/*
 * Extends the data-sync view model with behaviour shared by the web-view screens. The GA, GID and
 * GAT cookies are read and saved through IGAForWebViewService under fixed keys, and a sync
 * override publishes DataSyncMessage. URL checks route to the main view or the calendar, and
 * custom-scheme DX links open the QR scanner. OpenQRScanView records the child and schedule IDs
 * from the link before navigating, and change notifications are raised for both. The two request
 * methods send scanned codes to the data sync service with the base class's AccessToken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Acr.Settings;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Navigation;
using Xamarin.Auth;
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels.Common;
using GarviDor.Core.ViewModels.Messages;
namespace GarviDor.Core.ViewModels
{
	public class BaseValsatoViewModel : BaseDataSyncViewModel
	{
		IGAForWebViewService _gAForWebViewService;
		public BaseValsatoViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger, IGAForWebViewService gAForWebViewService) : base(dataSyncService, scheduleService, messenger)
		{
			_gAForWebViewService = gAForWebViewService;
		}

		/// <summary>
		/// Nothing is cached: each get asks the service for the cookie saved under the GA key, and
		/// each set saves the given cookie under that key; GIDCookie and GATCookie work the same
		/// way with their own keys.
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
		/// The base sync runs first. DataSyncMessage is published for OK and also for Unauthorized,
		/// so subscribers hear about both, while any other result is returned without a message.
		/// </summary>
		public async override Task<HttpResultEnum> DataSync(SyncTypeEnum syncType = SyncTypeEnum.ForceSync)
		{
			var isSyncSucceeded = await base.DataSync (syncType);
			if (isSyncSucceeded == HttpResultEnum.OK || isSyncSucceeded == HttpResultEnum.Unauthorized)
			{
				_messenger.Publish<DataSyncMessage> (new DataSyncMessage (this));
			}
			return isSyncSucceeded;
		}

		/// <summary>
		/// Matches, ignoring case, the site root or its home page exactly, or a URL starting with
		/// the base address plus the infant dashboard path. It also matches one starting with the
		/// base address plus the fetus dashboard path that has no childID in it, so a fetus
		/// dashboard URL carrying childID returns false.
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
			// Everything after the first Date= (any case) becomes the calendar's initial date,
			// including any text after it; with no Date=, or Date= at the very start, no
			// navigation happens.
			int indexOfDate = url.IndexOf("Date=", System.StringComparison.OrdinalIgnoreCase);
			if (indexOfDate > 0)
			{
				var date = url.Substring(indexOfDate + 5);
				ShowViewModel<CalendarViewModel>(new { initDate = date });
			}
		}

		public void RemoveOldLoginType()
        {
			Settings.Local.Remove(ValsatoDefine.SettingServiceKey_OldLoginType);
		}

		public string GetAppVersion()
		{
			// IFileUtil is resolved from the container on each call instead of being injected.
			var fileUtil = Mvx.Resolve<IFileUtil>();
			return fileUtil.LocalAppVersion();
		}

		private string _dxChildID;
		/// <summary>
		/// The child ID from the last DX scan link; only OpenQRScanView sets it.
		/// </summary>
		public string DXChildID
		{
			get => _dxChildID;
			private set
			{
				_dxChildID = value;
				RaisePropertyChanged(() => DXChildID);
			}
		}

		private string _dxScheduleID;
		/// <summary>
		/// The schedule ID from the last medical-institution scan link.
		/// </summary>
		public string DXScheduleID
		{
			get => _dxScheduleID;
			private set
			{
				_dxScheduleID = value;
				RaisePropertyChanged(() => DXScheduleID);
			}
		}

		/// <summary>
		/// Opens the QR scanner for a priverel-dx-custom-app link: ScanChild/{childID} to join,
		/// ScanMedicalInst/{childID}/{scheduleID} to submit. Other links are ignored.
		/// </summary>
		public void OpenQRScanView(Uri uri)
		{
			if (uri.Scheme != "priverel-dx-custom-app")
			{
				return;
			}

			var urlString = uri.AbsoluteUri;
			// Either path in QRCodeScanURLs anywhere in the absolute URI admits the link. The path
			// is then split on slashes with empty parts dropped, so /ScanMedicalInst/c1/s9 gives
			// ScanMedicalInst, c1 and s9, making c1 the child ID and s9 the schedule ID.
			if (ValsatoDefine.QRCodeScanURLs.Any(q => urlString.Contains(q)))
			{
				var components = uri.AbsolutePath.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
				// Any other first segment falls through the switch and does nothing.
				switch (components[0])
				{
					case "ScanChild":
						// A join link needs a child segment; without one nothing is stored and the
						// scanner does not open.
						if (components.Length > 1)
						{
							DXChildID = components[1];
							Mvx.Resolve<IMvxNavigationService>().Navigate<QRCodeScanViewModel, QRCodeScanViewModel.QRCodeScanParam>(new QRCodeScanViewModel.QRCodeScanParam
							{
								viewTitle = "子育てDXサービス設定",
								description = "自治体から配布されている\n参加登録用QRコードをスキャンしてください。",
								skipLabel = "管理番号を手入力して参加登録する",
								sourceType = DXScanTypes.Join
							});
						}
						break;
					case "ScanMedicalInst":
						// A submit link needs both the child and schedule segments; with fewer,
						// neither ID changes and nothing opens.
						if (components.Length > 2)
						{
							DXChildID = components[1];
							DXScheduleID = components[2];
							Mvx.Resolve<IMvxNavigationService>().Navigate<QRCodeScanViewModel, QRCodeScanViewModel.QRCodeScanParam>(new QRCodeScanViewModel.QRCodeScanParam
							{
								viewTitle = "予診票サービス",
								description = "医療機関に設置されている\n提出用QRコードをスキャンしてください。",
								skipLabel = "提出番号を発行して提出する",
								sourceType = DXScanTypes.Submit
							});
						}
						break;
				}
			}
		}

		/// <summary>
		/// Registers the join QR code scanned for the DX child; Status tells whether the server took it.
		/// </summary>
		public Task<BaseResponse> SaveDecodedQRCode(string childID, string qrCode)
		{
			return _dataSyncService.SaveDecodedQRCode(new QRCodeDecodeAPIRequest { ChildID = childID, EncodedQRCode = qrCode }, AccessToken);
		}

		/// <summary>
		/// Checks the medical-institution code scanned for a submission; Status tells whether it is known.
		/// </summary>
		public Task<BaseResponse> MedicalInstitutions(string userID, string lgCode, string qrCode)
		{
			return _dataSyncService.MedicalInstitutions(userID, lgCode, qrCode, AccessToken);
		}
	}
}
