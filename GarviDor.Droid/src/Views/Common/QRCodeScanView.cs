/*
 * Runs a camera QR scan for QRCodeScanViewModel and hands the decoded text, a cancel or a skip to
 * the view model. Every resume re-checks camera permission: while it is missing, the activity
 * requests it, shows a rationale dialog, or offers manual entry; once granted, it attaches a
 * single ZXing scanner fragment and starts scanning. Pause stops the camera and the next resume
 * starts it again, reusing the same fragment.
 */
using Android.App;
using Android.Content.PM;
using GarviDor.Core.ViewModels.Common;
using ZXing.Mobile;
using System;
using System.Linq;
using MvvmCross;
using Android.Runtime;
using Android.Content;
using ZXing.Net.Mobile.Android;
using GarviDor.Core.Utils;
using System.Collections.Generic;
using MvvmCross.Plugin.Messenger;
using Android.Widget;

namespace GarviDor.Droid.Views.Common
{
    [Activity(Label = "QRCodeScanView")]
    public class QRCodeScanView : MvxActionBarActivity
    {
        /// <summary>
        /// Resolved lazily on first access and cached for later calls.
        /// </summary>
        private IMvxMessenger _messenger;
        protected IMvxMessenger Messenger
        {
            get
            {
                _messenger = _messenger ?? Mvx.Resolve<IMvxMessenger>();
                return _messenger;
            }
        }

        public QRCodeScanViewModel QRCodeScanViewModel => ViewModel as QRCodeScanViewModel;
        ZXingScannerFragment scanFragment;
        /// <summary>
        /// Set just before the first direct request, so a later resume with permission still
        /// missing and no rationale is treated as a refusal and leads to manual entry.
        /// </summary>
        bool permissionRequested;

        /// <summary>
        /// The action bar is hidden and the texts are filled from the view model, so ViewModel must
        /// already be set when SetupWidget runs.
        /// </summary>
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.QRScanView);

            this.SupportActionBar.Hide();

            SetupWidget();
        }

        protected override void OnResume()
        {
            base.OnResume();

            var shouldRequestPermission = PermissionsHandler.NeedsPermissionRequest(this);

            if (shouldRequestPermission)
            {
                // The rationale check is true only after an earlier refusal without "don't ask
                // again"; if it is false and the permission was already requested here, the user
                // is sent to manual entry.
                if (IsShouldShowRequestPermissions(ZxingActivity.RequiredPermissions))
                {
                    // Choosing no cancels the scan through the view model; choosing yes requests
                    // the permission again.
                    Mvx.Resolve<IDialogUtil>().ShowTwoButtonDialog(
                        "DX参加登録",
                        "QRコードを読み取る場合はカメラへのアクセスを許可する必要があります。",
                        () =>
                        {
                            QRCodeScanViewModel.CancelScan();
                        },
                        "いいえ",
                        () =>
                        {
                            PermissionsHandler.RequestPermissionsAsync(this);
                        },
                        "はい"
                    );
                }
                else if (!permissionRequested)
                {
                    permissionRequested = true;
                    PermissionsHandler.RequestPermissionsAsync(this);
                }
                else
                {
                    // Reached when permission was already requested once and Android offers no
                    // rationale; confirming moves to manual entry through SkipScan.
                    Mvx.Resolve<IDialogUtil>().ShowConfirmDialog(
                        "DX参加登録",
                        "カメラアクセスが拒否されたため、手入力する必要があります。\nOKボタンを押すと入力画面を表示します。",
                        () =>
                        {
                            QRCodeScanViewModel.SkipScan();
                        }
                    );
                }
            }

            // Only with permission granted: the fragment is created and committed once, and
            // ExecutePendingTransactions attaches it immediately so StartScan can call into it.
            if (!shouldRequestPermission)
            {
                if(scanFragment == null)
                {
                    scanFragment = new ZXingScannerFragment();
                    SupportFragmentManager
                        .BeginTransaction()
                        .Replace(Resource.Id.qr_scanner_container, scanFragment)
                        .Commit();
                    SupportFragmentManager.ExecutePendingTransactions();
                }
                StartScan();
            }
        }

        protected override void OnPause()
        {
            // The fragment is null while permission has never been granted, hence the
            // null-conditional; the camera is released before the base pause.
            scanFragment?.StopScanning();
            base.OnPause();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Forwards the permission results unchanged to the ZXing permissions handler that
            // issued the request.
            PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        private void SetupWidget()
        {
            Title = QRCodeScanViewModel.ViewTitle;
            FindViewById<TextView>(Resource.Id.qrDescription).Text = QRCodeScanViewModel.Description;

            var cancelBtn = FindViewById<RadioButton>(Resource.Id.qrCancelBtn);
            cancelBtn.Text = "キャンセル";
            // Both buttons stop the camera before notifying the view model, and the
            // null-conditional covers taps that arrive before a scanner exists.
            cancelBtn.Click += (sender, e) =>
            {
                scanFragment?.StopScanning();
                QRCodeScanViewModel.CancelScan();
            };

            var skipBtn = FindViewById<RadioButton>(Resource.Id.qrSkipBtn);
            skipBtn.Text = QRCodeScanViewModel.SkipLabel;
            skipBtn.Click += (sender, e) =>
            {
                scanFragment?.StopScanning();
                QRCodeScanViewModel.SkipScan();
            };
        }

        private bool IsShouldShowRequestPermissions(string[] permissions)
        {
            // True if Android would show a rationale for any one of the scanner's required
            // permissions.
            return permissions.Any(perm => ShouldShowRequestPermissionRationale(perm));
        }

        private void StartScan()
        {
            // Limits decoding to QR codes and lets the scanner auto-rotate.
            var options = new MobileBarcodeScanningOptions
            {
                AutoRotate = true,
                PossibleFormats = new List<ZXing.BarcodeFormat>
                {
                    ZXing.BarcodeFormat.QR_CODE
                },
                CameraResolutionSelector = availableResolutions =>
                {
                    // Writes each available camera resolution to the console and returns null
                    // instead of choosing one.
                    foreach (var ar in availableResolutions)
                    {
                        Console.WriteLine(string.Format("{0} {1}", ar.Width, ar.Height));
                    }

                    return null;
                }
            };

            scanFragment.StartScanning(result =>
            {
                // Scanning stops before the view model is told, so only the first decoded code
                // reaches CompletedScan.
                scanFragment.StopScanning();

                QRCodeScanViewModel.CompletedScan(result.Text);

            }, options);
        }
    }    
}
