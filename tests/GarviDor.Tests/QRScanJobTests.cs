/*
 * Checks how LGWebViewModel turns priverel-dx-custom-app links into QR scanner navigation, and
 * which message QRCodeScanViewModel answers with. The device test follows each DX link with a scan
 * or a skip, then checks the handbook url's dxSourceTypes and the code the server received. The
 * unit tests call StartCore first, which registers stub services and a navigation service. That
 * navigation service's ShownRequests list reveals which view model a call opened.
 */
using System;
using System.Linq;
using GarviDor.Core;
using GarviDor.Core.Services;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Common;
using GarviDor.Core.ViewModels.Messages;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Xunit;

namespace GarviDor.Tests
{
    // a page's priverel-dx-custom-app link -> QRCodeScanView -> the scanned text (or skip) back to the page.
    public class QRScanJobTests
    {
        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void ScanChildLinkSendsTheScannedTextForTheChosenChild(string head)
        {
            using (var run = new DeviceRun())
            {
                var childId = WebPageJobTests.SignUpWithChild(run, head);
                var screen = run.Play(head, WebPageJobTests.OpenLGWebView +
                    "tell scan DX-JOIN-0042\n" +
                    "link CommonWebView_WebView priverel-dx-custom-app://dx/ScanChild/" + childId + "\n" +
                    "tell scan\n" +
                    "link CommonWebView_WebView priverel-dx-custom-app://dx/ScanChild/" + childId + "\n" +
                    "tap qrSkipBtn\n");

                // dxSourceTypes=1 follows the scanned code, and the skip's url must carry 0
                // instead.
                Assert.Contains("url=https://www.handbook.example/dx/input/" + childId + "?dxSourceTypes=1", screen);
                Assert.Contains("\"DXCode\":\"DX-JOIN-0042\"", run.ServerState());
                Assert.Contains("Activity: GarviDor.Droid.Views.Common.QRCodeScanView", screen);
                Assert.Contains("url=https://www.handbook.example/dx/input/" + childId + "?dxSourceTypes=0", screen.Split("> tap qrSkipBtn").Last());
            }
        }

        /// <summary>Core view models with the services they don't use here left out.</summary>
        internal static void StartCore()
        {
            Mvx.IoCProvider.RegisterSingleton<IChildService>(Answers<IChildService>.Make());
            Mvx.IoCProvider.RegisterSingleton<GarviDor.Core.Utils.ISettings>(new BribeVio.Core.Utils.Settings_BribeVio());
            Mvx.IoCProvider.RegisterSingleton<GarviDor.Core.Utils.INotificationUtil>(Answers<GarviDor.Core.Utils.INotificationUtil>.Make());
            Mvx.IoCProvider.RegisterSingleton<GarviDor.Core.Utils.ISecretDataUtil>(Answers<GarviDor.Core.Utils.ISecretDataUtil>.Make());
            Mvx.IoCProvider.RegisterSingleton<GarviDor.Core.Error.IErrorHandler>(Answers<GarviDor.Core.Error.IErrorHandler>.Make());
            new MvvmCross.Plugins.Messenger.PluginLoader().EnsureLoaded();
            Mvx.IoCProvider.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(new MvxViewModelLoader(new MvxDefaultViewModelLocator())));
            // Clearing ShownRequests on every start keeps a test from seeing navigations left by
            // an earlier one.
            MvxNavigationService.ShownRequests.Clear();
        }

        internal static LGWebViewModel NewLGWebViewModel(IDataSyncService service = null)
        {
            // With no service given, a stub data sync service is used.
            return new LGWebViewModel(service ?? Answers<IDataSyncService>.Make(), Answers<IScheduleService>.Make(),
                Mvx.IoCProvider.Resolve<MvvmCross.Plugins.Messenger.IMvxMessenger>(), Answers<IGAForWebViewService>.Make());
        }

        /// <summary>
        /// ScanChild needs a child id, and extra segments after it are ignored. ScanMedicalInst
        /// needs both a child id and a schedule id. A missing id, another path or a non-custom
        /// scheme opens no scanner and leaves both ids null.
        /// </summary>
        [Theory]
        [InlineData("priverel-dx-custom-app://dx/ScanChild/c1", DXScanTypes.Join, "c1", null)]
        [InlineData("priverel-dx-custom-app://dx/ScanChild/c1/extra", DXScanTypes.Join, "c1", null)]
        [InlineData("priverel-dx-custom-app://dx/ScanMedicalInst/c1/s9", DXScanTypes.Submit, "c1", "s9")]
        [InlineData("priverel-dx-custom-app://dx/ScanMedicalInst/c1", null, null, null)]
        [InlineData("priverel-dx-custom-app://dx/ScanChild/", null, null, null)]
        [InlineData("priverel-dx-custom-app://dx/Other/c1", null, null, null)]
        [InlineData("https://www.handbook.example/ScanChild/c1", null, null, null)]
        public void DXLinkOpensTheScannerOfItsKindWithItsIds(string link, DXScanTypes? kind, string childId, string scheduleId)
        {
            StartCore();
            var page = NewLGWebViewModel();

            page.OpenQRScanView(new Uri(link));

            // Each request is read as an instance request. SingleOrDefault yields null when no
            // scanner was opened, so the expected kind is null for those rows.
            var scanner = MvxNavigationService.ShownRequests.Select(r => ((MvxViewModelInstanceRequest)r).ViewModelInstance).OfType<QRCodeScanViewModel>().SingleOrDefault();
            Assert.Equal(kind, scanner?.SourceType);
            Assert.Equal(childId, page.DXChildID);
            Assert.Equal(scheduleId, page.DXScheduleID);
        }

        /// <summary>
        /// Each scan type has its own completed and skip message, and cancel sends none.
        /// </summary>
        [Theory]
        [InlineData(DXScanTypes.Join, "scan", typeof(QRCodeJoinScanCompletedMessage))]
        [InlineData(DXScanTypes.Join, "skip", typeof(QRCodeJoinScanSkipMessage))]
        [InlineData(DXScanTypes.Submit, "scan", typeof(QRCodeSubmitScanCompletedMessage))]
        [InlineData(DXScanTypes.Submit, "skip", typeof(QRCodeSubmitScanSkipMessage))]
        [InlineData(DXScanTypes.Join, "cancel", null)]
        [InlineData(DXScanTypes.Submit, "cancel", null)]
        public void ScannerAnswersWithTheMessageOfItsKind(DXScanTypes kind, string action, Type expected)
        {
            StartCore();
            var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            var heard = new System.Collections.Generic.List<MvxMessage>();
            var tokens = new[]
            {
                messenger.Subscribe<QRCodeJoinScanCompletedMessage>(heard.Add), messenger.Subscribe<QRCodeJoinScanSkipMessage>(heard.Add),
                messenger.Subscribe<QRCodeSubmitScanCompletedMessage>(heard.Add), messenger.Subscribe<QRCodeSubmitScanSkipMessage>(heard.Add),
            };
            var scanner = new QRCodeScanViewModel(messenger);
            scanner.Prepare(new QRCodeScanViewModel.QRCodeScanParam { sourceType = kind });

            if (action == "scan") scanner.CompletedScan("CODE-1");
            else if (action == "skip") scanner.SkipScan();
            else scanner.CancelScan();

            // SingleOrDefault also fails the test if more than one message was heard.
            Assert.Equal(expected, heard.SingleOrDefault()?.GetType());
            var code = heard.OfType<QRCodeJoinScanCompletedMessage>().Select(m => m.QRCode)
                .Concat(heard.OfType<QRCodeSubmitScanCompletedMessage>().Select(m => m.QRCode)).SingleOrDefault();
            Assert.Equal(action == "scan" ? "CODE-1" : null, code);
            // Keeps the subscription tokens reachable until the asserts finish, since MvvmCross
            // drops a subscription once its token is collected.
            GC.KeepAlive(tokens);
        }
    }
}
