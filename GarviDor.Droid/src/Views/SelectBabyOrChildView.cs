/*
 * Presents a choice screen titled from SelectBabyOrChildViewModel, with a loading dialog bound to
 * IsConnecting and three tappable areas whose handlers here send analytics events. When the
 * settings enable icon colour choice, the child icon is resized to 55 dp and tinted with one of
 * two fixed colours chosen by another settings flag. The screen name is reported on every OnStart,
 * and the action bar's Up button finishes the activity.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Content.Res;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using MvvmCross.Binding.BindingContext;
using UIColor = Android.Graphics.Color;
using Java.Lang;

namespace GarviDor.Droid.Views
{
    [Activity(
        Name = "garvidor.droid.views.SelectBabyOrChildView",
        Label = "お子さまの情報入力",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SelectBabyOrChildView : MvxActionBarActivity
    {
        //Loading
        protected CustomProgressDialog ProgressDialog;

        private TextView skipPage;
        private ImageView babyIcon;
        private ImageView childIcon;
        private LinearLayout openBabyRegisterView;
        private LinearLayout openChildRegisterView;

        public SelectBabyOrChildViewModel SelectBabyOrChildViewModel => ViewModel as SelectBabyOrChildViewModel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SelectBabyOrChildView);
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.Elevation = default;
            // The view model is read right after base.OnCreate, which must already have attached
            // it.
            this.SupportActionBar.Title = SelectBabyOrChildViewModel.Title;

            ProgressDialog = new CustomProgressDialog(this, "", true, false);
            var set = this.CreateBindingSet<SelectBabyOrChildView, SelectBabyOrChildViewModel>();
            set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
            set.Apply();

            //登録する赤ちゃんを選択
            openBabyRegisterView = FindViewById<LinearLayout>(Resource.Id.OpenBabyRegisterView);
            openBabyRegisterView.Click += (a, b) =>
            {
                GAManager.SendEvent("お子さまの登録選択", "タップ", "おなかの赤ちゃん");
            };
            //登録するお子さまを選択
            openChildRegisterView = FindViewById<LinearLayout>(Resource.Id.OpenChildRegisterView);
            openChildRegisterView.Click += (a, b) =>
            {
                GAManager.SendEvent("お子さまの登録選択", "タップ", "お子さま");
            };
            skipPage = FindViewById<TextView>(Resource.Id.SkipPage);
            skipPage.Click += (a, b) =>
            {
                // Sends the label's current text as the event label, so any change to that text
                // changes the logged value.
                GAManager.SendEvent("お子さまの登録選択", "タップ", skipPage.Text);
            };

            //Setting Child Icon
            if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)//アイコンカラー選択機能切り替えチェク
            {
                childIcon = FindViewById<ImageView>(Resource.Id.ChildIcon);
                // Sizes are set in pixels through DipToPx; for example, at density 3.0, 55 dp
                // gives 165 px.
                childIcon.LayoutParameters.Width = DipToPx(55);
                childIcon.LayoutParameters.Height = DipToPx(55);
                //Setting Child Image Color
                UIColor color;
                // The SolneraAppTabBarLinearIsShow flag picks between the two fixed tint colours.
                if (SettingsManager.Settings.SolneraAppTabBarLinearIsShow)
                {
                    color = Android.Graphics.Color.ParseColor("#E60201");
                }
                else
                {
                    color = Android.Graphics.Color.ParseColor("#F5A200");
                }
                // An empty state array matches every state, so the tint applies whatever state the
                // icon is in.
                ColorStateList childImageColor = new ColorStateList(new int[][] { new int[0] }, new int[] { (int)color });
                childIcon.SetImageDrawable(MetricsUtil.TintDrawable(childIcon.Drawable, childImageColor));
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnStart()
        {
            //画面切り替え時に現在の画面Viewを利用してる場合取得できない為
            GAManager.SendScreen(SelectBabyOrChildViewModel.Title);
            base.OnStart();
        }
        protected override void OnStop()
        {
            base.OnStop();
        }
        /// <summary>
        /// Actionbarが不要な場合はコメントアウト
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        private int DipToPx(double dpValue)
        {
            double density = Resources.DisplayMetrics.Density;
            // Adds 0.5 before truncating, which rounds to the nearest pixel: 55 dp at density 1.5
            // is 82.5 + 0.5 = 83 px.
            return (int)(dpValue * density + 0.5f);
        }

    }
}
