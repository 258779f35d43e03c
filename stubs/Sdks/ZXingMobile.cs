// Stand-in for ZXing.Net.Mobile (not served): the camera scanner reads the text the device was told ("scan"); decoding types come from ZXing.Net.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Host;

namespace ZXing.Mobile
{
    public static class MobileBarcodeScanner
    {
        static Application _application;

        public static void Initialize(Application application) { _application = application; }
    }

    public class CameraResolution
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public delegate CameraResolution CameraResolutionSelectorDelegate(List<CameraResolution> availableResolutions);

    public class MobileBarcodeScanningOptions
    {
        public bool? AutoRotate { get; set; }
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public CameraResolutionSelectorDelegate CameraResolutionSelector { get; set; }
    }

    /// <summary>Holds the camera permission the scanner asks for.</summary>
    public static class ZxingActivity
    {
        public static readonly string[] RequiredPermissions = { "android.permission.CAMERA" };
    }

    /// <summary>The camera view: while scanning, the told text ("scan") is read as one code; with none, nothing is seen.</summary>
    public class ZXingScannerFragment : Android.Support.V4.App.Fragment
    {
        Action<Result> _handler;
        MobileBarcodeScanningOptions _options;

        public void StartScanning(Action<Result> scanResultHandler, MobileBarcodeScanningOptions options = null)
        {
            _handler = scanResultHandler;
            _options = options ?? new MobileBarcodeScanningOptions();
            AndroidHost.Post(Scan);
        }

        public void StopScanning() { _handler = null; }

        void Scan()
        {
            var text = AndroidHost.Told("scan");
            if (_handler == null || text == null) return;
            // Only the first of PossibleFormats is used, to label the result, and AutoRotate and
            // CameraResolutionSelector are ignored; the library decodes camera frames for any
            // listed format.
            var format = _options.PossibleFormats.Count > 0 ? _options.PossibleFormats[0] : BarcodeFormat.QR_CODE;
            _handler(new Result(text, System.Text.Encoding.UTF8.GetBytes(text), null, format));
        }
    }
}

namespace ZXing.Net.Mobile.Android
{
    /// <summary>The camera permission of ZxingActivity, asked of the host like any other.</summary>
    public static class PermissionsHandler
    {
        const int RequestCode = 0x2B1;
        static TaskCompletionSource<bool> _pending;

        public static bool NeedsPermissionRequest(Context context) =>
            ZXing.Mobile.ZxingActivity.RequiredPermissions.Any(p => context.CheckSelfPermission(p) != Permission.Granted);

        public static Task<bool> RequestPermissionsAsync(Activity activity)
        {
            _pending = new TaskCompletionSource<bool>();
            activity.RequestPermissions(ZXing.Mobile.ZxingActivity.RequiredPermissions, RequestCode);
            return _pending.Task;
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            if (requestCode != RequestCode || _pending == null) return;
            _pending.TrySetResult(grantResults.Length > 0 && grantResults.All(g => g == Permission.Granted));
            _pending = null;
        }
    }
}
