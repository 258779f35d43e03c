/*
 * A bridge object exposed to page JavaScript so a page can upload a picked image. ImagePush stores
 * a callback and opens the system image chooser under RequestCode. The hosting activity must match
 * that code and pass the chosen Uri to UploadImage. UploadImage decodes the bitmap and runs the
 * callback. The callback sends the image to the page as a Base64 JPEG through uploadImageByString.
 * RequestCode must be set before ImagePush is called.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using Java.Interop;
using Java.Lang;
using Android.Net;
using Android.OS;

namespace GarviDor.Droid.Views
{
    public class ImageUploadHelper : Java.Lang.Object
    {
        public delegate void OnImageResultHandler();

        Activity _activity;
        WebView _webView;
        /// <summary>
        /// Replaced on each ImagePush, so only the latest request gets the next result.
        /// </summary>
        public OnImageResultHandler _imagePickerCallback;
        Bitmap _selectedImage;
        public int RequestCode { get; set; }

        public ImageUploadHelper(Activity activity, WebView webView)
        {
            _activity = activity;
            _webView = webView;
        }

        /// <summary>
        /// The callback is stored before the chooser starts, so it is in place when UploadImage
        /// runs.
        /// </summary>
        private void SetCallback(OnImageResultHandler callback)
        {
            if (callback == null)
            {
                throw new ArgumentException("OnImageResultHandler callback cannot be null.");
            }

            _imagePickerCallback = callback;
            InitializeMediaPicker();
        }

        [Export("ImagePush")]
        [JavascriptInterface]
        public void ImagePush(string divId)
        {
            SetCallback(() =>
            {
                try
                {
                    MemoryStream stream = new MemoryStream();
                    // JPEG quality 60; the bytes then become Base64 text that the page receives as
                    // a string.
                    _selectedImage.Compress(Bitmap.CompressFormat.Jpeg, 60, stream);
                    string strBase64 = Convert.ToBase64String(stream.ToArray());
                    // Base64 uses only letters, digits, +, / and =, so it can go inside the quotes
                    // unescaped; the div id is escaped.
                    _webView.LoadUrl("javascript:uploadImageByString('" + EscapeJsString(divId) + "','jpg','" + strBase64 + "');");
                }
                catch (System.Exception)
                {

                }

            });
        }


        private static string EscapeJsString(string value)
        {
            var builder = new System.Text.StringBuilder();
            foreach (char c in value ?? string.Empty)
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_')
                {
                    builder.Append(c);
                }
                else
                {
                    builder.Append("\\u").Append(((int)c).ToString("x4"));
                }
            }
            return builder.ToString();
        }

        private void InitializeMediaPicker()
        {
            Intent intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            _activity.StartActivityForResult(Intent.CreateChooser(intent, "画像を選択する"), RequestCode);
        }
        public void UploadImage(Android.Net.Uri uri)
        {
            // Any failure, including one from the callback, is swallowed, so the page then
            // receives nothing.
            try
            {
                var parcelFileDescriptor = _activity.ContentResolver.OpenFileDescriptor(uri, "r");
                var fileDescriptor = parcelFileDescriptor.FileDescriptor;
                _selectedImage = BitmapFactory.DecodeFileDescriptor(fileDescriptor);
                // The descriptor is closed before the callback; the bitmap has already been
                // decoded into memory.
                parcelFileDescriptor.Close();

                _imagePickerCallback();
            }
            catch (System.Exception)
            {

            }
        }
    }
}
