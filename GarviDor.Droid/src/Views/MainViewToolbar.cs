using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarviDor.Core.Enums;
using GarviDor.Core.ViewModels;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// The header inside MainView's toolbar: the web page's title while a web view is shown, else the
    /// local government's header (title image, logo or title, with the app logo for the "ByPriverel" kinds).
    /// </summary>
    public class MainViewToolbar : LinearLayout
    {
        private readonly TextView _webTitle;
        private readonly TextView _lgTitle;
        private readonly ImageView _lgLogo;
        private readonly ImageView _appLogo;

        public MainViewToolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.MainViewToolBar, this, true);
            _webTitle = FindViewById<TextView>(Resource.Id.MainViewTitle);
            _lgTitle = FindViewById<TextView>(Resource.Id.LGTitle);
            _lgLogo = FindViewById<ImageView>(Resource.Id.LGTitleByPriverelLogo);
            _appLogo = FindViewById<ImageView>(Resource.Id.ValsatoLogo);
        }

        public string WebViewHeader { get; set; }

        public void ShowHeader(HeaderStatusEnum status)
        {
            _webTitle.Text = WebViewHeader;
            _webTitle.Visibility = status == HeaderStatusEnum.Header_WebWiew ? ViewStates.Visible : ViewStates.Gone;
            _lgLogo.Visibility = status == HeaderStatusEnum.Header_LGLogo || status == HeaderStatusEnum.Header_LGLogoByPriverel ? ViewStates.Visible : ViewStates.Gone;
            _lgTitle.Visibility = status == HeaderStatusEnum.Header_LGTtile || status == HeaderStatusEnum.Header_LGTtileByPriverel ? ViewStates.Visible : ViewStates.Gone;
            _appLogo.Visibility = status == HeaderStatusEnum.Header_LGLogoByPriverel || status == HeaderStatusEnum.Header_LGTtileByPriverel || status == HeaderStatusEnum.Header_Defaut ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// The home header: a downloaded title image wins; else the LG's header kind from LGImageManage.
        /// A downloaded logo image replaces the app logo.
        /// </summary>
        public void ShowLGHeader(MainViewModel viewModel)
        {
            string filesDir = Context.FilesDir.Path;
            string titleImage = Path.Combine(filesDir, Acr.Settings.Settings.Local.Get("SettingServiceKey_IsCommonTitleImage", string.Empty) == true.ToString() ? "TitleImage_Common" : "TitleImage");
            string logoImage = Path.Combine(filesDir, "LogoImage");
            if (File.Exists(logoImage))
            {
                _appLogo.SetImageBitmap(BitmapFactory.DecodeFile(logoImage));
            }
            var image = viewModel.LGImageManage;
            var status = image == null ? HeaderStatusEnum.Header_Defaut : (HeaderStatusEnum)image.HeaderStatus;
            _lgTitle.Text = viewModel.LGAppTitle;
            if (File.Exists(titleImage))
            {
                _lgLogo.SetImageBitmap(BitmapFactory.DecodeFile(titleImage));
                // The LG's setting from the sync: its title image with the app logo beside it.
                status = Acr.Settings.Settings.Local.Get(ValsatoDefine.SettingServiceKey_IsShowByPriverel, string.Empty) == true.ToString() ? HeaderStatusEnum.Header_LGLogoByPriverel : HeaderStatusEnum.Header_LGLogo;
            }
            else if (!string.IsNullOrEmpty(image?.LGImage))
            {
                _lgLogo.SetImageResource(Context.Resources.GetIdentifier(image.LGImage, "drawable", Context.PackageName));
            }
            ShowHeader(status);
        }
    }
}
