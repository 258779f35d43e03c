/*
 * Hosts the web view for the multi-language flow. Init receives the page URL and whether the user
 * came from the language screen, and ToMultiCommand returns to that screen. LoginDataSync
 * exchanges the web session for an app access token and records the login provider. The FAQ check
 * decides whether a link should open in the browser instead.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.Manager;

namespace GarviDor.Core.ViewModels
{
	public class MultiLanguageWebViewModel : BaseValsatoViewModel
	{
		private string _url;
		private bool _isFromMultiView;

		private MvxCommand _toMultiCommand;


		public MultiLanguageWebViewModel (IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger, IGAForWebViewService gAForWebViewService) : base(dataSyncService, scheduleService, messenger, gAForWebViewService)
		{

		}
			
		public void Init (
			string url,
			bool isFromMultiView = false
		)
		{
			_url = url;
			_isFromMultiView = isFromMultiView;
		}
		      
		public string Url
		{
			get { return _url; }
			set { 
				// There is no equality guard here, so every assignment raises Url.
				_url = value; 
				RaisePropertyChanged(() => Url); 
			}
		}
			
		public bool IsFromMultiView
		{
			get {
				return _isFromMultiView;
			}
		}

		public ICommand ToMultiCommand
		{
			get
			{
				_toMultiCommand = _toMultiCommand ??
					new MvxCommand (() => {
						ShowViewModel<MultiLanguageViewModel>();
					});
				return _toMultiCommand;
			}
		}

		public async Task LoginDataSync() 
		{
			// If Data is null, nothing is updated and the existing AccessToken stays as it is.
			Http.LoginResponse result = await this._dataSyncService.LoginAsync(SessionIDForWEB, AccessTokenForWEB);
			if (result.Data != null) {
				AccessToken = result.Data.AccessToken;
				string LoginType = result.Data.LoginProvider;
				// The provider is stored under "OldLoginType", separately from the "LoginType" key
				// that the menu reads.
				Acr.Settings.Settings.Local.Set<string>("OldLoginType", LoginType);
			}
		}

		public bool IsLoginFAQUrlAndShouldOpenBrowser(string url) {
			// True only when the setting is on, the URL is non-empty and it contains the FAQ
			// help-desk host fragment anywhere in the string. A null URL returns false before
			// Contains is called.
			return SettingsManager.Settings.OpenFAQByBrowser && !string.IsNullOrEmpty (url) && url.Contains ("faq.helpdesk.example");
		}
	}
}
