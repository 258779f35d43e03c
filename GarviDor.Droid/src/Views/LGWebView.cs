/*
 * Hosts a web page in the base web-view activity and switches between that page and native
 * screens. LoadPage picks the URL, preferring a link carried by a push-notification intent.
 * ShouldOverrideUrlLoad inspects each URL the base passes it and may stop loading to hand off to
 * native views, PDF downloads or a QR scan. Many hand-offs store a callback in DataSyncAction and
 * call DataSyncNoClose. That method publishes a background sync message, clears local login data
 * when no access token exists, then runs and clears the callback. QR scan results or skips arrive
 * as messenger messages that load the child input page.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Droid.Utils;
using GarviDor.Core.ViewModels;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using System;
using GarviDor.Core.Enums;
using System.Linq;
using Android.Support.V4.App;
using ZXing.Mobile;
using ZXing;
using System.Diagnostics;
using System.Web;
using Java.Interop;

namespace GarviDor.Droid.Views
{
	[Activity(Name = "garvidor.droid.views.LGWebView", Label = "", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
	public class LGWebView : BaseValsatoView
	{
		private MvxSubscriptionToken _qrCodeScanCompletedMessageToken;
		private MvxSubscriptionToken _qrCodeScanSkipMessageToken;
		/// <summary>
		/// Resolved once when the activity is constructed; used for the QR subscriptions and for
		/// publishing the sync message.
		/// </summary>
		readonly IMvxMessenger _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

		bool BackToCalendar { get; set; }

		/// <summary>
		/// A one-shot continuation that DataSyncNoClose runs and then sets to null. Most handlers
		/// assign it with =, replacing any pending action; DoWhenBackPressed instead chains Finish
		/// onto the base action with +.
		/// </summary>
		public event EventHandler DataSyncAction;

		LGWebViewModel LGWebViewModel
		{
			get { return ViewModel as LGWebViewModel; }
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SupportActionBar.Title = LGWebViewModel.Title;
			SupportActionBar.Elevation = 0;
			WebView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
			ZXing.Mobile.MobileBarcodeScanner.Initialize(Application);
			// The ?? keeps one subscription per token if OnCreate runs again on this instance;
			// holding the tokens in fields keeps the MvvmCross subscriptions alive.
			_qrCodeScanCompletedMessageToken = _qrCodeScanCompletedMessageToken ?? _messenger.SubscribeOnMainThread<QRCodeJoinScanCompletedMessage>(OnQRCodeScanCompleted);
			_qrCodeScanSkipMessageToken = _qrCodeScanSkipMessageToken ?? _messenger.SubscribeOnMainThread<QRCodeJoinScanSkipMessage>(OnQRCodeScanSkip);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
		if (item.ItemId == Android.Resource.Id.Home)
			{
				DoWhenBackPressed();
				return true;
			}
			if (item.ItemId == Resource.Id.MainMenu)
			{

				// The menu opens only as the sync step's continuation; DataSyncNoClose invokes it
				// synchronously right after publishing the sync message.
				DataSyncAction = (a, b) =>
				{

					ShowMenuView();
				};
				DataSyncNoClose();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			// Without NeedMenu no menu is inflated, so the MainMenu branch of
			// OnOptionsItemSelected cannot be reached.
			if(LGWebViewModel.NeedMenu)
				MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			// Only the first press is handled (RepeatCount 0), so holding Back does not repeat the
			// back handling.
			if (keyCode == Keycode.Back && e.RepeatCount == 0)
			{
				DoWhenBackPressed();
				return true;
			}

			return base.OnKeyDown(keyCode, e);
		}

		protected override void LoadPage()
		{
			// Runs first so a notification link replaces the view model's URL before it is loaded.
			ProcessInforFromPushNotification(Intent);

			// The exact root URL keeps the stock user agent; every other URL gets the app marker
			// appended to it.
			if (!LGWebViewModel.Url.Equals("https://www.handbook.example/"))
			{
				WebView.Settings.UserAgentString = WebView.Settings.UserAgentString + "; " + ValsatoDefine.LGVaccineScheduleUserAgent;
			}
			
			WebView.LoadUrl(LGWebViewModel.Url);
		}

		protected override void ShouldOverrideUrlLoad(object sender, WebViewEventArgs e)
		{
			base.ShouldOverrideUrlLoad(sender, e);
			// The checks below are separate ifs rather than else-ifs, so one URL can match several
			// branches; only the PDF branches return early.
			if (e.Url.StartsWith("https://www.handbook.example/IDCooperationSetting", StringComparison.OrdinalIgnoreCase))
			{
				WebView.StopLoading();
				LGWebViewModel.GotoIDLinkSettingView();
			}

			if (e.Url.StartsWith("https://www.handbook.example/login/next", StringComparison.OrdinalIgnoreCase))
			{
				LGWebViewModel.GotoNativeLogin();
				WebView.StopLoading();

			}

			// The profile-deletion finish page clears local data, login type, cookies and the
			// Google sign-in, but the page itself is not stopped.
			if (e.Url.Contains("profiledeleter/fin"))
			{
				LGWebViewModel.RestoreAllData();
				LGWebViewModel.RemoveOldLoginType();
				CookieManagerUtil.RemoveCookies(this);
				CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);
			}

			// Both conditions must hold: only record-list URLs flagged isBack=True are
			// intercepted, and after the sync step the daily schedule screen opens.
			if (e.Url.StartsWith("https://www.handbook.example/Mh/RecordList", StringComparison.OrdinalIgnoreCase) &&
				e.Url.Contains("isBack=True"))
			{
				WebView.StopLoading();
				e.Result = true;
				DataSyncAction = (a, b) =>
				{
					var intent = new Intent(this, typeof(LGDailyScheduleView));
					StartActivity(intent);
				};
				DataSyncNoClose();
			}

			// Same pattern for the list page, except that the continuation closes this activity.
			if (e.Url.StartsWith("https://www.handbook.example/mh/list/", StringComparison.OrdinalIgnoreCase) &&
				e.Url.Contains("isBack=True"))
			{
				WebView.StopLoading();
				e.Result = true;
				DataSyncAction = (a, b) =>
				{
					Finish();
				};
				DataSyncNoClose();
			}

			if(LGWebViewModel.ShouldGotoMainView(e.Url))
			{
				WebView.StopLoading();
				e.Result = true;
				DataSyncAction = (a,b)=>{
					var intent = new Intent(this,typeof(MainView));
					StartActivity(intent);
				};
				DataSyncNoClose();
			}



			// The callback captures e, so it reads the Date query value of the intercepted URL
			// when it runs; a missing or blank Date leaves the stored calendar date unchanged
			// before GotoCalendar.
			if (e.Url.Contains("GoApp=True"))
			{
				WebView.StopLoading();
				e.Result = true;
				DataSyncAction = (a, b) =>
				{
					string selectedDate = System.Web.HttpUtility.ParseQueryString(new Uri(e.Url).Query).Get("Date");
                    if (!string.IsNullOrWhiteSpace(selectedDate))
					{
						SharedPreferenceManager.SetCalendarSelectedDate(this, selectedDate);
					}
					LGWebViewModel.GotoCalendar(e.Url);
					
				};
				DataSyncNoClose();
			}

			// A URL with this custom scheme is not loaded: the view model receives the whole URI
			// to open the QR scan view, and the current page is reloaded.
			var uri = new Uri(e.Url);
			if (uri.Scheme == "priverel-dx-custom-app")
			{
				WebView.StopLoading();
				e.Result = true;

                LGWebViewModel.OpenQRScanView(uri);
                WebView.Reload();
			}

			// Each PDF export is gated by its own setting. The first match downloads with a fixed
			// file name and the access token, stops loading and returns, so the later export
			// checks are skipped.
			if (SettingsManager.Settings.VaccinationHistoryPdfOutputEnabled && e.Url.Contains("ExportTheFile"))
			{
				CommonDownloadPdfFile("Immunization_Record_Export.pdf", LGWebViewModel.AccessToken, e.Url);

				WebView.StopLoading();
				return;
			}

			if (SettingsManager.Settings.MhExportToPdfOutputEnabled && e.Url.Contains("MhExportToPdf"))
			{
				CommonDownloadPdfFile("妊婦健診の記録.pdf", LGWebViewModel.AccessToken, e.Url);

				WebView.StopLoading();
				return;
			}

			if (SettingsManager.Settings.DentalExportToPdfOutputEnabled && e.Url.Contains("DentalExportToPdf"))
			{
				CommonDownloadPdfFile("歯科検診の記録.pdf", LGWebViewModel.AccessToken, e.Url);

				WebView.StopLoading();
				return;
			}

			if (SettingsManager.Settings.IhExportToPdfOutputEnabled && e.Url.Contains("IhExportToPdf"))
			{
				CommonDownloadPdfFile("乳幼児健診の記録.pdf", LGWebViewModel.AccessToken, e.Url);

				WebView.StopLoading();
				return;
			}
		}

		private void ProcessInforFromPushNotification(Intent intent)
		{
			// A missing or empty extra leaves the view model's URL unchanged.
			var notificationLinkUrl = intent.GetStringExtra(NotificationUtil.IntentKeyNotificationLinkUrl);
			if (string.IsNullOrEmpty(notificationLinkUrl))
				return;

			LGWebViewModel.Url = notificationLinkUrl.ToString();
		}

		protected override void OnPageFinished(object sender, WebViewEventArgs e)
		{
			base.OnPageFinished(sender, e);
			// Compared exactly against the activity title; only that page sends a named screen to
			// GAManager.
			if ("子どもの救急相談".Equals(Title))
			{
				GAManager.SendScreen("お子さまの救急相談");
			}
		}

		public virtual async void DataSyncNoClose()
		{
			// Published before the token check, so the sync message goes out even when local data
			// is about to be cleared.
			_messenger.Publish(new DatasyncForBackGroundMessage(this));

			// With no access token, the local data, login type, sharing code, cookies and Google
			// sign-in are all cleared before the pending callback runs.
			if(!LGWebViewModel.ExistAccessToken())
			{
				LGWebViewModel.RestoreAllData();
				LGWebViewModel.RemoveOldLoginType();
				SharedPreferenceManager.SetSharingCode(this, string.Empty);
				CookieManagerUtil.RemoveCookies(this);
				CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);
			}
			// Cleared after running so a later call does not repeat the same navigation.
			if (DataSyncAction!=null)
			{
				DataSyncAction(this, null);
				DataSyncAction = null;
			}
		}

		void DoWhenBackPressed()
		{
		// On the terms reconfirmation page, back is ignored and the user stays on the page.
		if (WebView.Url.IndexOf("https://www.handbook.example/Information/ReconfirmRaltetorTerms", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return;
			}
			// The base action opens MainView only when GoBackType is BackToMain; otherwise it does
			// nothing.
			DataSyncAction = (a, b) =>
			{
				Intent intent = null;
				if (LGWebViewModel.GoBackType == LGWebViewModel.GoBackEnum.BackToMain)
				{
					intent = new Intent(this, typeof(MainView));
				}
				if (intent != null)
				{
					StartActivity(intent);
				}
			};
			_openWithBrowser = false;
			// On the children page with IsNeedAsync set, the base action and Finish run together
			// only after the sync step.
			if (WebView.Url.EqualsIgnoreCase("https://www.handbook.example/dx/children"))
			{
				if (LGWebViewModel.IsNeedAsync)
				{
					DataSyncAction = DataSyncAction + new EventHandler((a, b) =>
					{
						Finish();
					});
					DataSyncNoClose();
					return;
				}
				else
				{
					Finish();
				}
			}
			// Web history is used unless the view model asks to return straight to the source
			// view. When that applies or there is no history, the activity closes, after a sync
			// step if IsNeedAsync is set.
			if (LGWebViewModel.GoBackType != LGWebViewModel.GoBackEnum.BackToSourceView && WebView.CanGoBack())
			{
				WebView.GoBack();
			}
			else
			{
				if (LGWebViewModel.IsNeedAsync)
				{
					DataSyncAction = DataSyncAction + new EventHandler((a, b) =>
					{
						Finish();
					});
					DataSyncNoClose();
					return;
				}
				else
				{
					Finish();
				}
			}
			// Reached only when no sync path returned; the pending action runs here directly, with
			// no sync message published.
			DataSyncAction(this, null);
			DataSyncAction = null;
		}

		public async void GotoCalendarViewWithDataSync(string url)
		{

			// The forced sync is awaited. OK opens the calendar, BadRequest shows a re-login
			// dialog whose callback does nothing, and any other result does nothing.
			var result = await LGWebViewModel.DataSync(SyncTypeEnum.ForceSync);
			if (result == Core.Enums.HttpResultEnum.OK)
			{
				LGWebViewModel.GotoCalendar(url);
			}
			else if (result == Core.Enums.HttpResultEnum.BadRequest)
			{

				Mvx.Resolve<IDialogUtil>().ShowCompleteDialog("",
					"データ同期に失敗しました。\n再度ログインしなおしてください。",
					() =>
				   	{
						
					});
			}
		}

		/// <summary>
		/// Called from page JavaScript under the exported name; both methods store the value into
		/// focus-tracking fields declared in the base class.
		/// </summary>
		[Android.Webkit.JavascriptInterface]
		[Export("SetFocusTotalCount")]
		public void SetFocusTotalCount(int jsResult)
		{
			changeFocusTotalCount = jsResult;
		}

		[Android.Webkit.JavascriptInterface]
		[Export("InputTouch")]
		public void InputTouch(int jsResult)
		{
			changeFocusIndex = jsResult;
		}

		/// <summary>
		/// Static, so it is shared by every instance of this activity; it stops a second failure
		/// dialog from opening until the first one's callback resets it.
		/// </summary>
		static bool isShowDialog = false;
		void OnQRCodeScanSkip(QRCodeJoinScanSkipMessage message)
		{
			string url = "https://www.handbook.example/dx/input/{0}".Formats(LGWebViewModel.DXChildID);
			// Skipping the scan opens the input page with the Manual source type; a successful
			// scan uses QRCode instead.
			url = string.Format("{0}?dxSourceTypes={1}", url, (byte)Core.DXSourceTypes.Manual);
			WebView.LoadUrl(url);
		}

		void OnQRCodeScanCompleted(QRCodeJoinScanCompletedMessage message)
		{
			// The save runs on the UI thread; a true Status loads the child's input page marked as
			// scanned, and any other result shows the failure dialog.
			RunOnUiThread(async () =>
			{
				if ((await LGWebViewModel.SaveDecodedQRCode(LGWebViewModel.DXChildID, message.QRCode)).Status)
				{
					string url = "https://www.handbook.example/dx/input/{0}".Formats(LGWebViewModel.DXChildID);
					url = string.Format("{0}?dxSourceTypes={1}", url, (byte)Core.DXSourceTypes.QRCode);
					WebView.LoadUrl(url);
				}
				else
				{
					if (!isShowDialog)
					{
						isShowDialog = true;
						Mvx.IoCProvider.Resolve<IDialogUtil>().ShowConfirmDialog("",
							"参加に失敗しました。",
							() => { isShowDialog = false; });
					}
				}
				
			
			});
		}

	}
}
