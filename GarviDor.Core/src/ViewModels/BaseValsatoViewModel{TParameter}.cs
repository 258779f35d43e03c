/*
 * Base view model for web-view screens, adding cookie persistence, sync notification, URL routing
 * and custom-scheme QR handling on top of BaseDataSyncViewModel. Three cookie properties read and
 * write through the injected service, each under its own key. DataSync runs the base sync, then
 * publishes a DataSyncMessage for selected outcomes. The URL methods either publish a navigation
 * message or navigate directly through the MvvmCross navigation service. OpenQRScanView parses a
 * custom-scheme URI, stores its path segments in bindable properties, then opens the QR scan
 * screen.
 */
using Acr.Settings;
using GarviDor.Core.Enums;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels.Common;
using GarviDor.Core.ViewModels.Messages;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace GarviDor.Core.ViewModels
{
    public abstract class BaseValsatoViewModel<TParameter> : BaseDataSyncViewModel<TParameter> where TParameter : class
    {
        /// <summary>
        /// Assigned once in the constructor; the cookie properties keep no local copy, so every get
        /// reloads from this service and every set saves through it.
        /// </summary>
        private IGAForWebViewService _gAForWebViewService;

        // MARK: - Cookie保存系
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

        public BaseValsatoViewModel(IDataSyncService dataSyncService,
            IScheduleService scheduleService,
            IMvxMessenger messenger,
            IGAForWebViewService gAForWebViewService) : base(dataSyncService, scheduleService, messenger)
        {
            _gAForWebViewService = gAForWebViewService;
        }

        /// <summary>
        /// The base result is returned unchanged; the message goes out for OK and also for
        /// Unauthorized, while every other result returns silently.
        /// </summary>
        public override async Task<HttpResultEnum> DataSync(SyncTypeEnum syncType = SyncTypeEnum.ForceSync)
        {
            var result = await base.DataSync(syncType);
            if (result == HttpResultEnum.OK || result == HttpResultEnum.Unauthorized)
            {
                _messenger.Publish(new DataSyncMessage(this));
            }

            return result;
        }

        public bool ShouldGotoMainView(string url)
        {
            // All comparisons ignore case except the Contains check, so a fetus dashboard URL is
            // only routed when it has no literal "childID"; for example
            // ".../fetusdashboard/index?childID=3" returns false and publishes nothing.
            if (url.Equals("https://www.handbook.example/", StringComparison.OrdinalIgnoreCase) ||
                url.Equals("https://www.handbook.example/home/index", StringComparison.OrdinalIgnoreCase) ||
                url.StartsWith("https://www.handbook.example/infantdashboard/index", StringComparison.OrdinalIgnoreCase) ||
                (url.StartsWith("https://www.handbook.example/fetusdashboard/index", StringComparison.OrdinalIgnoreCase) && !url.Contains("childID")))
            {
                // The message is published before returning true, so subscribers react even if the
                // caller ignores the return value.
                _messenger.Publish(new GotoMainViewMessage(this, true));
                return true;
            }
            else
            {
                return false;
            }
        }

        public void GotoCalendar(string url)
        {
            // The search ignores case, and a match at index 0 is treated like no match, so nothing
            // happens unless "Date=" appears after the start.
            var dateIndex = url.IndexOf("Date=", StringComparison.OrdinalIgnoreCase);
            if (dateIndex > 0)
            {
                // Everything after the five characters of "Date=" is taken to the end of the
                // string, so "...?Date=X&y=1" passes "X&y=1" as initDate.
                var date = url.Substring(dateIndex + 5);
                Mvx.Resolve<IMvxNavigationService>().Navigate<CalendarViewModel, CalendarViewModel.CalendarParam>(new CalendarViewModel.CalendarParam() { initDate = date });
            }
        }

        public void RemoveOldLoginType()
        {
            // Only the "OldLoginType" key is removed from local settings; other stored values
            // stay.
            Settings.Local.Remove("OldLoginType");
        }

        public string GetAppVersion()
        {
            // The file utility is resolved from the container on every call.
            return Mvx.Resolve<IFileUtil>().LocalAppVersion();
        }

        private string _dxChildID;
        /// <summary>
        /// Gets or sets the scan child ID of this <see cref="T:GarviDor.Core.ViewModels.BaseValsatoViewModel`1"/>.
        /// </summary>
        /// <value>The scan child ID.</value>
        public string DXChildID
        {
            get => _dxChildID;
            // Only OpenQRScanView assigns this, and raising the change lets bound views update.
            private set
            {
                _dxChildID = value;
                RaisePropertyChanged(() => DXChildID);
            }
        }

        private string _dxScheduleID;
        /// <summary>
        /// Gets or sets the scan schedule ID of this <see cref="T:GarviDor.Core.ViewModels.BaseValsatoViewModel`1"/>.
        /// </summary>
        /// <value>The scan schedule ID.</value>
        public string DXScheduleID
        {
            get => _dxScheduleID;
            private set
            {
                _dxScheduleID = value;
                RaisePropertyChanged(() => DXScheduleID);
            }
        }

        private string _dxTarget;
        /// <summary>
        /// Gets or sets the qrcode type of this <see cref="T:GarviDor.Core.ViewModels.BaseValsatoViewModel`1"/>.
        /// </summary>
        /// <value>The qrcode type.</value>
        public string DXTarget
        {
            get => _dxTarget;
            private set
            {
                _dxTarget = value;
                RaisePropertyChanged(() => DXTarget);
            }
        }

        /// <summary>
        /// check custom appurl and open
        /// </summary>
        /// <param name="uri"></param>
        public void OpenQRScanView(Uri uri)
        {
            // Any other scheme returns at once without changing DXTarget or the IDs.
            if (uri.Scheme != "priverel-dx-custom-app")
            {
                return;
            }

            var urlString = uri.AbsoluteUri;
            // Despite its name this is a bool, true when the absolute URI contains any entry of
            // QRCodeScanURLs as a substring.
            var segments = ValsatoDefine.QRCodeScanURLs.Any(q => urlString.Contains(q));

            if (segments)
            {
                // Empty entries are dropped, so a path such as "/ScanMedicalInst/c1/s2" becomes
                // ["ScanMedicalInst", "c1", "s2"].
                var components = uri.AbsolutePath.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                // DXTarget is set before the switch, so it changes even for an unknown target or
                // when too few segments follow.
                DXTarget = components[0];
                switch (components[0])
                {
                    case "ScanChild":
                        // ScanChild needs one ID segment after the target; with none, nothing is
                        // stored or opened, and extra segments are ignored.
                        if (components.Length > 1)
                        {
                            // The ID is stored before navigation starts, then the scan screen
                            // opens in Join mode.
                            DXChildID = components[1];
                            Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<QRCodeScanViewModel, QRCodeScanViewModel.QRCodeScanParam>(new QRCodeScanViewModel.QRCodeScanParam
                            {
                                viewTitle = "子育てDXサービス設定",
                                description = "自治体から配布されている\n参加登録用QRコードをスキャンしてください。",
                                skipLabel = "管理番号を手入力して参加登録する",
                                sourceType = DXScanTypes.Join
                            });
                        }
                        break;
                    case "ScanMedicalInst":
                        // ScanMedicalInst needs both a child segment and a schedule segment; with
                        // fewer, neither ID is stored and no screen opens.
                        if (components.Length > 2)
                        {
                            DXChildID = components[1];
                            DXScheduleID = components[2];
                            // Both IDs are already set when the scan screen opens in Submit mode.
                            Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<QRCodeScanViewModel, QRCodeScanViewModel.QRCodeScanParam>(new QRCodeScanViewModel.QRCodeScanParam
                            {
                                viewTitle = "予診票サービス",
                                description = "医療機関に設置されている\n提出用QRコードをスキャンしてください。",
                                skipLabel = "提出番号を発行して提出する",
                                sourceType = DXScanTypes.Submit
                            });
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
