/*
 * Drives the home screen fragment of an MvvmCross Android app: it inflates a bound layout, caches
 * its widgets, and redraws them from HomeViewModel when the view is created, resumed, shown again,
 * sent a DataSyncMessage, or a child is picked. ReloadHomeView does the redrawing: it refreshes
 * the child name list, applies per-child colors when the theming settings allow, sizes the child
 * icon, and rebuilds the recommendation pager with its radio indicator, the record grid and the
 * plan links. Most taps set MainView.MainViewModel.Request to a portal URL and then ask the parent
 * MainView to open its web view, with analytics events sent through GAManager. Messenger
 * subscriptions taken in OnCreateView are released in OnDestroy.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarviDor.Core;
using GarviDor.Core.Enums;
using GarviDor.Core.Models;
using GarviDor.Core.Models.Params;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Droid.Utils;
using GarviDor.ViewModels;
using GarviDor.ViewModels.Messages;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Messenger;
using AdapterView=Android.Widget.AdapterView;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using static Android.Views.ViewTreeObserver;
using Settings = Acr.Settings.Settings;
using Android.Support.V7.Content.Res;
using Android.Text.Style;
using Android.Text;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Net;
using Console=System.Console;
using Exception=System.Exception;
using Debug=System.Diagnostics.Debug;
using ViewStates=Android.Views.ViewStates;
using GarviDor.ViewModels.Common;


namespace GarviDor.Droid.Views
{
    /// <summary>
    /// Fragment for the home tab. It is also the page-change listener of the recommendation
    /// ViewPager, which keeps the radio indicator in step, and the item click listener of the
    /// record GridView. Every widget field is null until PrepareView runs inside OnCreateView, so
    /// nothing here may touch them earlier.
    /// </summary>
    public class HomeView : BaseMvxFragment, ViewPager.IOnPageChangeListener, AdapterView.IOnItemClickListener
    {
        #region properties
        /// <summary>
        /// Host activity, cast from Activity in PrepareView; its MainViewModel.Request receives the
        /// URL that ShowHomeWebView then opens.
        /// </summary>
        private MainView _parentView;

        /// <summary>
        /// Root of the layout inflated in OnCreateView; all FindViewById lookups for this fragment
        /// go through it.
        /// </summary>
        private View _view;
        public View _childNameButton;
        public TextView _childNameView;
        public TextView _usefulInfoTextView;
        public TextView _MPFBTextView;
        public TextView _usefulInformationNewOver;
        public TextView _usefulInformationNewFit;
        public ViewPager _recommendView;
        public RecyclerView _childListView;
        public RadioGroup _recommendViewIndicator;
        public ChildListViewAdapter _childListadapter;
        public LinearLayout _usefulInfoArea;
        public LinearLayout _kenshinLink;

        /// <summary>
        /// Found only when ChildIconAndColorChooseEnabled is on, so the theming methods that use it
        /// must stay behind that setting.
        /// </summary>
        public LinearLayout _childDetailArea;
        public Button _childBirthButton;
        public Button _fetusBirthRegisterButton;
        public ImageView _childIconImageView;
        public ImageView _usefulInfoDetailButton;
        private LinearLayout _birthButtonArea;
        private GridView _recordGridView;
        private GridViewAdapter _recordGridViewAdapter;
        public RadioGroup _tabBar;
        private LoadingBar bar;

        /// <summary>
        /// Created when the fragment is constructed, so it binds to the looper of the thread that
        /// builds the fragment.
        /// </summary>
        private readonly Handler handler = new Handler();
        /// <summary>
        /// Token for the child name subscription; OnDestroy passes it to Unsubscribe.
        /// </summary>
        private MvxSubscriptionToken _nameRelaodToken;
        private MvxSubscriptionToken _dataDataToken;
        /// <summary>
        /// Resolved from the MvvmCross container when the fragment is constructed, so the messenger
        /// must be registered before any HomeView exists.
        /// </summary>
        private readonly IMvxMessenger _messenger = Mvx.Resolve<IMvxMessenger>();
        /// <summary>
        /// Detail popup for the useful info text. It is created in OnCreateView and restyled by
        /// both theming methods, so it must exist before ReloadHomeView runs.
        /// </summary>
        private UsefulInfoDetailDialog dialog;

        /// <summary>
        /// Pages for the recommendation ViewPager; CreateRecommendViewList replaces the whole list
        /// on every reload.
        /// </summary>
        private List<View> _recommendViewList;
        /// <summary>
        /// Layout params for the indicator radio buttons, built once on first use and shared by
        /// every button added later.
        /// </summary>
        private RadioGroup.LayoutParams layout;
        private TextView _kenshinTextView;
        private ImageView _arrowRightImageView;
        private ImageView _myPlanImageView;

        /// <summary>
        /// Null when the bound ViewModel is of another type, and every member below dereferences it
        /// without a check.
        /// </summary>
        private HomeViewModel HomeViewModel => ViewModel as HomeViewModel;

        /// <summary>
        /// Analytics category for the useful info and record taps: one label when
        /// HomeViewModel.IsBorn is true, the other otherwise.
        /// </summary>
        private string EventCategory
        {
            get
            {
                if (HomeViewModel.IsBorn)
                {
                    return "子どもホーム";
                }
                return "赤ちゃんホーム";
            }
            
        }
        #endregion

        public View ThisView => _view;

        public MainView ParentView => _parentView;
        

        /// <summary>
        /// Inflates the bound layout, caches widgets, and wires handlers. PrepareView must come
        /// first because each handler below captures fields it fills. Child data is loaded at the
        /// end, but the screen is first drawn by OnResume.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflating with a null root means layout params on the XML root element are not
            // applied; the fragment container sizes the view.
            _view = this.BindingInflate(Resource.Layout.HomeView, null);
            PrepareView();

            // -- 子どもの名前ボタンを押下した時
            _childNameButton.Click += (sender, e) =>
            {
                string tabTitle = HomeViewModel.CurrentChild.ChildType.Equals(0) ? "胎児・妊婦情報" : "子どもの情報";
                // サイトのトップページに遷移させる
                _parentView.MainViewModel.Request = HomeViewModel.CurrentChild.ChildType.Equals(0) ? new UrlRequest("https://www.portal.example/fetus/index/{0}") : new UrlRequest("https://www.portal.example/infant/index/{0}");
                _parentView.ClearRadioButtonCheckedStatus();
                //メッセージを生成・実行・画面遷移
                _parentView.ShowHomeWebView(tabTitle);
            };

            // Must be built before ReloadHomeView runs, because the theming methods write colors
            // and drawables into it.
            dialog = new UsefulInfoDetailDialog(Context);

            // Gives the useful info area a pressed look by hand. On Down the area takes the
            // child's theme color, or a resource color when theming is off. On Up it turns white,
            // shows the detail dialog with the current text, marks the info read through the view
            // model and redraws the screen.
            _usefulInfoDetailButton.Touch += (sender, e) =>
            {
                bool eventHandle = false;
                if (e.Event.Action == MotionEventActions.Down)
                {
                    Color childColor;
                    if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
                    {

                        ChildIconColorType childIconTypeColor = GetCurrentChildImgColor();

                        // The popup highlight uses the DisplayPrompt hex string of the child's
                        // clamped color, unlike the theming methods, which use Description,
                        // GroupName and ShortName.
                        childColor = ConvertFromChildIconColorTypeToColor(EnumUtil<ChildIconColorType>.DisplayPrompt, childIconTypeColor);
                    }
                    else {
                        childColor = this.Resources.GetColor(Resource.Color.DrawableHomeViewUsefulInfoBackgroundColor);
                    }
                    _usefulInfoArea.SetBackgroundColor(childColor);
                    eventHandle = true;
                }

                if (e.Event.Action == MotionEventActions.Up)
                {
                    GAManager.SendEvent(EventCategory, "タップ", "続きを読む");
                    _usefulInfoArea.SetBackgroundColor(Color.White);
                    dialog.Show();
                    dialog.UsefulInfoText = _usefulInfoTextView.Text;
                    HomeViewModel.ReadUsefulInfoDetail();
                    ReloadHomeView();

                    eventHandle = true;
                }
                // Only Down and Up report the touch as handled; any other action, such as Move, is
                // passed on.
                e.Handled = eventHandle;
            };

            // Registers a pre-draw listener on the useful info text, which can see its line layout
            // before it is drawn.
            _usefulInfoTextView.ViewTreeObserver.AddOnPreDrawListener(new UsefulInfoPreDrawListener(this));

            // おすすめViewの状態を初期化する
            _recommendView.AddOnPageChangeListener(this);

            // レコメンド矢印
            _view.FindViewById<View>(Resource.Id.RecommendAreaLeftButton).Click += (sender,e) =>
            {
                // ViewPager clamps an out-of-range target, so pressing left on the first page or
                // right on the last leaves the page as it is.
                _recommendView.SetCurrentItem(_recommendView.CurrentItem - 1, true);
            };

            _view.FindViewById<View>(Resource.Id.RecommendAreaRightButton).Click += (sender, e) =>
            {
                _recommendView.SetCurrentItem(_recommendView.CurrentItem + 1, true);
            };

            _view.FindViewById<View>(Resource.Id.AllRecommendButton).Click += (sender, e) =>
            {
                _parentView.MainViewModel.Request = new UrlRequest("https://www.portal.example/Sidereader/RecommendFetusall");
                _parentView.ShowHomeWebView("知っておきたい妊娠・出産情報");
                _parentView.ClearRadioButtonCheckedStatus();
            };

            // Opens the guide URL from the view model in an external browser instead of the in-app
            // web view.
            _view.FindViewById<Button>(Resource.Id.ZenleroButton).Click += (sender, e) =>
            {
                OpenWebBrowser(HomeViewModel.ZenleroGuideUrl);
            };
            
            _recordGridView = _view.FindViewById<GridView>(Resource.Id.RecordGridView);


            // 出産ボタン初期化
            InitBirthStatusButton();
            // 子どもの名前Listview初期化
            InitChildNameListViewArea();
            // DataSyncMessage送受信の登録
            _nameRelaodToken = _nameRelaodToken ?? _messenger.SubscribeOnMainThread<ChildNameUpdatedMessage>(SetChildNameSpannableString);
            _dataDataToken = _messenger.SubscribeOnMainThread<DataSyncMessage>(RefleshHomeView);

            // Loads the login type into the view model before anything reads IsLoggedIn.
            HomeViewModel.GetLoginType();

            // The plan row is rebuilt from its own layout only when ShowMyPlan is set;
            // ReloadMyPlanView later writes into the widgets this creates.
            if (SettingsManager.Settings.ShowMyPlan)
            {
                CreateMyPlanView();
            }

            // Builds the URL by appending the random plan's LinkUrl to the portal base at tap
            // time, so it always follows the latest MyPlanForRandom.
            _MPFBTextView.Click += (sender, e) =>
            {

                ParentView.MainViewModel.Request = new UrlRequest("https://www.portal.example/" + HomeViewModel.MyPlanForRandom.LinkUrl);
                ParentView.ClearRadioButtonCheckedStatus();
                ParentView.ShowHomeWebView("妊娠・子育てQ&A");
            };

            HomeViewModel.ReloadData();
           
            
            return _view;
        }
        
        #region LifeCycle

        /// <summary>
        /// Sends one screen name per start. The checks run in order: not logged in, logged in
        /// without children, current child of type 0, and every other child; CurrentChild is read
        /// only after a child is known to exist.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();

            if (!HomeViewModel.IsLoggedIn)
            {
                GAManager.SendScreen("未ログインホーム");
            }
            else if (HomeViewModel.IsNotExistChild)
            {
                GAManager.SendScreen("子どもなしホーム");
            }
            else if (HomeViewModel.CurrentChild.ChildType.Equals(0))
            {
                GAManager.SendScreen("赤ちゃんホーム");
            }
            else
            {
                GAManager.SendScreen("子どもホーム");
            }

            // Sends the current push setting as custom dimensions after the screen is reported.
            GAManager.SetCustomDimensionsByCurrentPushSetting();
        }

        /// <summary>
        /// Each return to the foreground reloads user data first, then redraws. ReloadHomeView runs
        /// only when a child exists because it dereferences CurrentChild throughout.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            // 最新ユーザー情報取得。
            HomeViewModel.ReloadData();
            
            // 子どもが居る場合
            if (HomeViewModel.IsExistChild)
            {
                ReloadHomeView();
            }

            // Webviewの遷移前にもどってきた場合、元に戻す
            if (!HomeWebView.shouldSwitchJiimoTitle) { 
                _parentView.ResetToolBar();
            }

            // Reruns the text overflow check after any redraw; it exits early while the notice
            // view is showing.
            ChangeUsefulInfoView();
            
        }
        
        /// <summary>
        /// Fires when the parent shows or hides this fragment without recreating it. When shown
        /// again, the selected child is synced from the main view's choice before the redraw, so
        /// both screens show the same child.
        /// </summary>
        public override void OnHiddenChanged(bool hidden)
        {
            base.OnHiddenChanged(hidden);
            
            if (!hidden)
            {
                // 子どもが居る場合
                if (HomeViewModel.IsExistChild)
                {
                    HomeViewModel.SelectedChildId = HomeViewModel.MainViewSelectedChildId;
                    ReloadHomeView();
                }

                _parentView.ResetToolBar();
            }

            ChangeUsefulInfoView();
        }

        /// <summary>
        /// Releases both messenger subscriptions before the base teardown so neither handler runs
        /// against a destroyed view.
        /// </summary>
        public override void OnDestroy()
        {
            _messenger.Unsubscribe<ChildNameUpdatedMessage>(_nameRelaodToken);
            _messenger.Unsubscribe<DataSyncMessage>(_dataDataToken);

            base.OnDestroy();
        }
        #endregion



        /// <summary>
        ///  この画面で使うカスタムパーツなど。
        /// </summary>
        private void PrepareView()
        {

            // Throws InvalidCastException if the host activity is not a MainView.
            _parentView = (MainView)Activity;

            _childNameView = _view.FindViewById<TextView>(Resource.Id.HomeViewChildNameTextView);

            _childListView = _view.FindViewById<RecyclerView>(Resource.Id.HomeViewChildListArea);

            _recommendView = _view.FindViewById<ViewPager>(Resource.Id.HomeViewRecommendView);
            
            _childNameButton = _view.FindViewById<View>(Resource.Id.HomeViewChildNameButton);
            _recommendViewIndicator = _view.FindViewById<RadioGroup>(Resource.Id.HomeViewRecommendViewIndicator);
            _fetusBirthRegisterButton = _view.FindViewById<Button>(Resource.Id.HomeViewFetusBirthRegisterButton);
            _birthButtonArea = _view.FindViewById<LinearLayout>(Resource.Id.birthButtonArea);

            _childBirthButton = _view.FindViewById<Button>(Resource.Id.HomeViewChildBirthButton);
            // The tab bar belongs to the host activity's layout, so it is looked up there and not
            // in this fragment's view.
            _tabBar = ((Android.App.Activity)_parentView).FindViewById<RadioGroup>(Resource.Id.MainViewTabBar);

            _usefulInfoDetailButton = _view.FindViewById<ImageView>(Resource.Id.HomeViewUsefulInfoDetailButton);

            _childIconImageView = _view.FindViewById<ImageView>(Resource.Id.HomeViewChildIconImageView);
            
            // These widgets are looked up only in themed mode and stay null otherwise; the theming
            // methods are only reached under the same setting.
            if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
            {
                _childDetailArea = _view.FindViewById<LinearLayout>(Resource.Id.HomeViewChildDetailArea);
                _kenshinLink = _view.FindViewById<LinearLayout>(Resource.Id.HomeViewKenshinLinkLinearLayout);
                _usefulInformationNewOver = _view.FindViewById<TextView>(Resource.Id.HomeViewUsefulInformationNewOver);
                _usefulInformationNewFit = _view.FindViewById<TextView>(Resource.Id.HomeViewUsefulInformationNewFit);
            }

            // The loading bar is attached to the fragment's root RelativeLayout; HideDatasyncBar
            // guards against it still being null.
            bar = new LoadingBar(Activity, _view.FindViewById<RelativeLayout>(Resource.Id.HomeViewRootLayout));
            _usefulInfoTextView = _view.FindViewById<TextView>(Resource.Id.HomeViewUsefulInfoTextViewFit);
            _usefulInfoArea = _view.FindViewById<LinearLayout>(Resource.Id.HomeViewUsefulInfoArea);

            _MPFBTextView = _view.FindViewById<TextView>(Resource.Id.HomeViewRandomMyPlanText);

        }

        /// <summary>
        /// DataSyncMessage handler, delivered on the main thread: reloads view model data, then
        /// redraws the whole screen.
        /// </summary>
        public void RefleshHomeView(DataSyncMessage message)
        {
            HomeViewModel.ReloadData();

            ReloadHomeView();
        }

        /// <summary>
        /// おすすめView，子どもの名前などのホーム画面を再構成する．
        /// <para>Viewpagerの配色はさせない。</para> 
        /// </summary>
        public void ReloadHomeView()
        {
            // Hands the adapter the current list and selected id before the redraw, so the
            // highlighted child name matches SelectedChildId.
            _childListadapter.SetChildContent(HomeViewModel.MainViewChildsList, HomeViewModel.SelectedChildId);
            _childListadapter.NotifyDataSetChanged();

            // Theming needs both the icon-and-color setting and at least one child; the second
            // setting chooses between the fetus-color variant and the standard child-color
            // variant.
            if (SettingsManager.Settings.ChildIconAndColorChooseEnabled){

                if(HomeViewModel.IsExistChild)
                {
                    if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
                    {
                        SolneraInitChildAreaByChosenIconAndTheme();
                    }
                    else
                    {
                        InitChildAreaByChosenIconAndTheme();
                    }
                }

            }

            // 子どものアイコンを作成する
            SetChildIconLayoutDynamically();

            // 「おすすめ」画面を初期化する
            InitRecommendViewIndicator();
            // 「おすすめ」画面を初期化する
            InitRecommendViewArea();
            //チェックリスト
            InitRecordIcon();

            // The plan row is refreshed only when the view model asks for it; the random plan is
            // fetched and the useful info content checked before their views are updated.
            if (HomeViewModel.ShouldShowMyPlanLink)
            {
                ReloadMyPlanView();
            }
            HomeViewModel.GetMyPlanForRandom();
            HomeViewModel.CheckUsefulInfoContent();

            ReloadMyPlanForRandomView();

            ChangeUsefulInfoView();
            

        }

        /// <summary>
        /// Turns an enum value into a Color: the accessor returns a hex string for the value, which
        /// is prefixed with '#' and parsed. For example, a returned "FF8800" becomes "#FF8800".
        /// Color.ParseColor throws if the string is not a valid color.
        /// </summary>
        private Color ConvertFromChildIconColorTypeToColor(Func<ChildIconColorType, string> utilFunc, ChildIconColorType value)
        {          
            string sta = utilFunc(value);
            return Color.ParseColor("#" + sta);
        }
        /// <summary>
        /// Same conversion as ConvertFromChildIconColorTypeToColor, but for FetusIconColorType
        /// accessors.
        /// </summary>
        private Color ConvertFromKawaChildIconColorTypeToColor(Func<FetusIconColorType, string> utilFunc, FetusIconColorType value)
        {
            string sta = utilFunc(value);
            return Color.ParseColor("#" + sta);
        }

        /// <summary>
        /// Themes the child area from the current child's color. One clamped enum value gives three
        /// colors: Description for the accent, GroupName for backgrounds and ShortName for pressed
        /// shades. These go to the name button, useful info area, detail dialog, popup icon, detail
        /// and birth areas, and the birth or register button for the child's type.
        /// </summary>
        public void InitChildAreaByChosenIconAndTheme()
        {
            
            ChildIconColorType childIconTypeColor = GetCurrentChildImgColor();

            
            Color childIconColor = ConvertFromChildIconColorTypeToColor(EnumUtil<ChildIconColorType>.DisplayDescription, childIconTypeColor);
            Color childBackgroundColor = ConvertFromChildIconColorTypeToColor(EnumUtil<ChildIconColorType>.DisplayGroupName, childIconTypeColor);
            Color shadowColor = ConvertFromChildIconColorTypeToColor(EnumUtil<ChildIconColorType>.DisplayShortName, childIconTypeColor);

            // A single empty state set matches every state, so this list tints the icon the same
            // color whether pressed or not.
            var childItemIconColorList = new ColorStateList(
                new int[][] {
                    new int[]{},
                }, new int[] {
                    childIconColor
                }
            );

            var fatherTagColor = Color.ParseColor("#C5C5C5");

            // The name pill is grey while pressed and accent-colored otherwise, with a 50dp corner
            // radius.
            StateListDrawable drawable = this.SetSelectorBackground(fatherTagColor, fatherTagColor,childIconColor, childIconColor, 50);

            _childNameButton.SetBackgroundDrawable(drawable);
            _childNameView.SetTextColor(Color.White);
            _usefulInfoArea.SetBackgroundColor(childBackgroundColor);
            _usefulInformationNewOver.SetTextColor(childIconColor);
            _usefulInformationNewFit.SetTextColor(childIconColor);

            dialog.TextBackColor = childBackgroundColor;
            dialog.TitleColor = childIconColor;

            // Dialog frame: a 2dp accent border around a white fill with 6dp corners. At density
            // 3.0, 2dp becomes (int)(6 + 0.5) = 6 px.
            GradientDrawable drawOuterFrame = new GradientDrawable();
            drawOuterFrame.SetStroke(DipToPx(2), childIconColor);
            drawOuterFrame.SetCornerRadius(DipToPx(6));
            drawOuterFrame.SetColor((int)Color.White);

            dialog.DaialogCornerDrawable = drawOuterFrame;

            GradientDrawable drawInnerFrame = new GradientDrawable();
            drawInnerFrame.SetColor((int)childIconColor);            
            drawInnerFrame.SetShape(ShapeType.Oval);

            dialog.CloseButtonDrawable = drawInnerFrame;

            // Picks the popup icon that matches the color; the value was clamped to
            // ImgColor_0..ImgColor_4, so one of these cases applies.
            switch (childIconTypeColor){
                case ChildIconColorType.ImgColor_0:
                    _usefulInfoDetailButton.SetImageResource(Resource.Drawable.icon_advice_popup_pink_xxhdpi);
                    break;
                case ChildIconColorType.ImgColor_1:
                    _usefulInfoDetailButton.SetImageResource(Resource.Drawable.icon_advice_popup_orange_xxhdpi);
                    break;
                case ChildIconColorType.ImgColor_2:
                    _usefulInfoDetailButton.SetImageResource(Resource.Drawable.icon_advice_popup_geen_xxhdpi);
                    break;                
                case ChildIconColorType.ImgColor_3:
                    _usefulInfoDetailButton.SetImageResource(Resource.Drawable.icon_advice_popup_red_xxhdpi);
                    break;
                case ChildIconColorType.ImgColor_4:
                    _usefulInfoDetailButton.SetImageResource(Resource.Drawable.icon_advice_popup_blue_xxhdpi);
                    break;
            }

            _childDetailArea.SetBackgroundColor(childBackgroundColor);

            _birthButtonArea.SetBackgroundColor(childBackgroundColor);

            var tagColor = Color.White;

            // Type 1 (child) tints the icon already in the image view and styles the birth-info
            // button. Type 0 (fetus) sets the fetus image and styles the birth-register button.
            // Any other type changes neither.
            if (HomeViewModel.CurrentChild.ChildType == 1)
            {
                _childIconImageView.SetImageDrawable(MetricsUtil.TintDrawable(_childIconImageView.Drawable, childItemIconColorList));

                // White fill with an accent border when enabled, the shadow color when pressed,
                // with 4.5dp corners.
                StateListDrawable drawable3 = this.SetSelectorBackground(shadowColor, shadowColor, tagColor, childIconColor, 4.5f);
                _childBirthButton.SetBackgroundDrawable(drawable3);

                _childBirthButton.SetTextColor(GetTextColorStateList(tagColor, childIconColor));
            }
            else if (HomeViewModel.CurrentChild.ChildType == 0)
            {
                _childIconImageView.SetImageResource(Resource.Drawable.ico_fetus_l_xxhdpi);

                _fetusBirthRegisterButton.SetTextColor(childIconColor);

                StateListDrawable drawable2 = this.SetSelectorBackground(shadowColor, shadowColor, tagColor, childIconColor, 12.5f);
                _fetusBirthRegisterButton.SetBackgroundDrawable(drawable2);

                _fetusBirthRegisterButton.SetTextColor(GetTextColorStateList(tagColor, childIconColor));
            }

        }

        /// <summary>
        /// Same theming as InitChildAreaByChosenIconAndTheme, but its colors come from
        /// FetusIconColorType. The name button is pressed in the shadow color instead of grey,
        /// ImgColor_2 and ImgColor_3 map to the red and green popup icons, and the fetus icon is
        /// tinted.
        /// </summary>
        public void SolneraInitChildAreaByChosenIconAndTheme()
        { 

            FetusIconColorType childIconTypeColor = GetCurrentChildColor();

            Color childIconColor = ConvertFromKawaChildIconColorTypeToColor(EnumUtil<FetusIconColorType>.DisplayDescription, childIconTypeColor);
            Color childBackgroundColor = ConvertFromKawaChildIconColorTypeToColor(EnumUtil<FetusIconColorType>.DisplayGroupName, childIconTypeColor);
            Color shadowColor = ConvertFromKawaChildIconColorTypeToColor(EnumUtil<FetusIconColorType>.DisplayShortName, childIconTypeColor);
            
            var childItemIconColorList = new ColorStateList(
                new int[][] {
                    new int[]{},
                }, new int[] {
                    childIconColor
                }
            );

            // Both pressed colors are the shadow shade, so the pill darkens on press instead of
            // turning grey.
            StateListDrawable drawable = this.SetSelectorBackground(shadowColor, shadowColor, childIconColor, childIconColor, 50);

            _childNameButton.SetBackgroundDrawable(drawable);
            _childNameView.SetTextColor(Color.White);
            _usefulInfoArea.SetBackgroundColor(childBackgroundColor);
            _usefulInformationNewOver.SetTextColor(childIconColor);
            _usefulInformationNewFit.SetTextColor(childIconColor);

            dialog.TextBackColor = childBackgroundColor;
            dialog.TitleColor = childIconColor;

            GradientDrawable drawOuterFrame = new GradientDrawable();
            drawOuterFrame.SetStroke(DipToPx(2), childIconColor);
            drawOuterFrame.SetCornerRadius(DipToPx(6));
            drawOuterFrame.SetColor((int)Color.White);

            dialog.DaialogCornerDrawable = drawOuterFrame;

            GradientDrawable drawInnerFrame = new GradientDrawable();
            drawInnerFrame.SetColor((int)childIconColor);
            drawInnerFrame.SetShape(ShapeType.Oval);

            dialog.CloseButtonDrawable = drawInnerFrame;

            switch (childIconTypeColor)
            {
                case FetusIconColorType.ImgColor_0:
                    _usefulInfoDetailButton.SetImageResource(Resource.Drawable.icon_advice_popup_pink_xxhdpi);
                    break;
                case FetusIconColorType.ImgColor_1:
                    _usefulInfoDetailButton.SetImageResource(Resource.Drawable.icon_advice_popup_orange_xxhdpi);
                    break;
                case FetusIconColorType.ImgColor_2:
                    _usefulInfoDetailButton.SetImageResource(Resource.Drawable.icon_advice_popup_red_xxhdpi);
                    break;
                case FetusIconColorType.ImgColor_3:
                    _usefulInfoDetailButton.SetImageResource(Resource.Drawable.icon_advice_popup_geen_xxhdpi);
                    break;
                case FetusIconColorType.ImgColor_4:
                    _usefulInfoDetailButton.SetImageResource(Resource.Drawable.icon_advice_popup_blue_xxhdpi);
                    break;
            }

            _childDetailArea.SetBackgroundColor(childBackgroundColor);

            _birthButtonArea.SetBackgroundColor(childBackgroundColor);

            var tagColor = Color.White;

            if (HomeViewModel.CurrentChild.ChildType == 1)
            {
                _childIconImageView.SetImageDrawable(MetricsUtil.TintDrawable(_childIconImageView.Drawable, childItemIconColorList));

                StateListDrawable drawable3 = this.SetSelectorBackground(shadowColor, shadowColor, tagColor, childIconColor, 4.5f);
                _childBirthButton.SetBackgroundDrawable(drawable3);

                _childBirthButton.SetTextColor(GetTextColorStateList(tagColor, childIconColor));
            }
            else if (HomeViewModel.CurrentChild.ChildType == 0)
            {
                // The fetus icon is found by resource name, set first, then tinted, because
                // TintDrawable works on the drawable the image view holds at that moment.
                int fetusChildIconID = FileUtil.GetDrawResourceID(this.Context, "ico_fetus_s_name_xxhdpi");
                this._childIconImageView.SetImageResource(fetusChildIconID);
                _childIconImageView.SetImageDrawable(MetricsUtil.TintDrawable(_childIconImageView.Drawable, childItemIconColorList));
                _fetusBirthRegisterButton.SetTextColor(childIconColor);

                StateListDrawable drawable2 = this.SetSelectorBackground(shadowColor, shadowColor, tagColor, childIconColor, 12.5f);
                _fetusBirthRegisterButton.SetBackgroundDrawable(drawable2);

                _fetusBirthRegisterButton.SetTextColor(GetTextColorStateList(tagColor, childIconColor));
            }

        }

        /// <summary>
        /// Sizes and places the child icon from dimension resources: the baby set when ChildType is
        /// 0, the child set otherwise. GetDimension returns pixels as floats, which are truncated
        /// to int. The icon is square, and the bottom margin keeps the new params' default of 0.
        /// </summary>
        private void SetChildIconLayoutDynamically() {

            bool isBaby = HomeViewModel.CurrentChild.ChildType == 0;

            float height = isBaby ? this.Resources.GetDimension(Resource.Dimension.BabyIconHeight) : this.Resources.GetDimension(Resource.Dimension.ChildIconHeight);
            float marginLeft = isBaby ? this.Resources.GetDimension(Resource.Dimension.BabyIconLeftMargin) : this.Resources.GetDimension(Resource.Dimension.ChildIconLeftMargin);
            float marginTop = isBaby ? this.Resources.GetDimension(Resource.Dimension.BabyIconTopMargin) : this.Resources.GetDimension(Resource.Dimension.ChildIconTopMargin);
            float marginRight = isBaby ? this.Resources.GetDimension(Resource.Dimension.BabyIconRightMargin) : this.Resources.GetDimension(Resource.Dimension.ChildIconRightMargin);
            
            var layout = new LinearLayout.LayoutParams((int)height, (int)height);
            layout.SetMargins((int)marginLeft, (int)marginTop, (int)marginRight, layout.BottomMargin);
            _childIconImageView.LayoutParameters = layout;

        }

        /// <summary>
        /// Clamps the stored ImgColor to the known range: a negative value or one beyond ImgColor_4
        /// becomes ImgColor_1. For example, a stored 7 gives ImgColor_1 and a stored 3 gives
        /// ImgColor_3.
        /// </summary>
        private ChildIconColorType GetCurrentChildImgColor()
        {
            return (ChildIconColorType)HomeViewModel.CurrentChild.ImgColor < 0 || (ChildIconColorType)HomeViewModel.CurrentChild.ImgColor > ChildIconColorType.ImgColor_4 ?
                ChildIconColorType.ImgColor_1 : (ChildIconColorType)HomeViewModel.CurrentChild.ImgColor;
        }

        /// <summary>
        /// Same clamp as GetCurrentChildImgColor, for FetusIconColorType.
        /// </summary>
        private FetusIconColorType GetCurrentChildColor()
        {
            return (FetusIconColorType)HomeViewModel.CurrentChild.ImgColor < 0 || (FetusIconColorType)HomeViewModel.CurrentChild.ImgColor > FetusIconColorType.ImgColor_4 ?
                FetusIconColorType.ImgColor_1 : (FetusIconColorType)HomeViewModel.CurrentChild.ImgColor;
        }

        /// <summary>
        /// Builds a two-state background of rounded rectangles with 1dp borders. StateListDrawable
        /// uses the first entry that matches, so the pressed entry is added first to win over
        /// enabled; a disabled, unpressed view matches neither and draws no background.
        /// </summary>
        private StateListDrawable SetSelectorBackground(
                    Color pressedColor,
                    Color pressedStrokeColor,
                    Color enabledColor,
                    Color enabledStrokeColor,
                    float cornerRadius
                )
        {

            var pressed = new GradientDrawable();
            pressed.SetColor((int)pressedColor);

            pressed.SetCornerRadius(DipToPx(cornerRadius));
            pressed.SetStroke(DipToPx(1), pressedStrokeColor);

            var enabled = new GradientDrawable();
            enabled.SetColor((int)enabledColor);

            enabled.SetCornerRadius(DipToPx(cornerRadius));
            enabled.SetStroke(DipToPx(1), enabledStrokeColor);

            var drawable = new StateListDrawable();
            drawable.AddState(new int[] { Android.Resource.Attribute.StatePressed }, pressed);
            drawable.AddState(new int[] { Android.Resource.Attribute.StateEnabled }, enabled);

            return drawable;
        }

        /// <summary>
        /// Text colors in the same order as SetSelectorBackground: the pressed color wins while
        /// pressed, the enabled color applies otherwise.
        /// </summary>
        private ColorStateList GetTextColorStateList(Color pressedColor, Color enabledColor)
        {
            return new ColorStateList(
                new int[][] { 
                    new int[] { Android.Resource.Attribute.StatePressed },
                    new int[] { Android.Resource.Attribute.StateEnabled }
                },
                new int[] {
                    pressedColor, enabledColor
                }
            );
        }

        /// <summary>
        /// Single-state version of SetSelectorBackground: one rounded, bordered shape shown only
        /// while the view is enabled.
        /// </summary>
        private StateListDrawable SetShapeBackground(Color enabledColor, Color enabledStrokeColor, float cornerRadius)
        {
            var enabled = new GradientDrawable();
            enabled.SetColor((int)enabledColor);

            enabled.SetCornerRadius(DipToPx(cornerRadius));
            enabled.SetStroke(DipToPx(1), enabledStrokeColor);

            var drawable = new StateListDrawable();
            drawable.AddState(new int[] { Android.Resource.Attribute.StateEnabled }, enabled);

            return drawable;
        }

        /// <summary>
        /// ChildNameUpdatedMessage handler: sets the child name with a 20dip bold span covering the
        /// whole string. The second AbsoluteSizeSpan argument makes the size density-independent;
        /// an empty name gives spans over 0..0.
        /// </summary>
        private void SetChildNameSpannableString(ChildNameUpdatedMessage nameMessage)
        {
            string str = nameMessage.ChildName;

            int begin = 0;
            int end = str.Length;
            var style = new AbsoluteSizeSpan(20, true);
            var style2 = new StyleSpan(TypefaceStyle.Bold);

            var str2 = new SpannableString(str);

            str2.SetSpan(style, begin, end, SpanTypes.InclusiveInclusive);
            str2.SetSpan(style2, begin, end, SpanTypes.InclusiveInclusive);
            _childNameView.TextFormatted = str2;

        }


        /// <summary>
        /// Converts density-independent pixels to pixels, rounding half up. For example, 5.05dp at
        /// density 2.0 gives (int)(10.1 + 0.5) = 10.
        /// </summary>
        private int DipToPx(double dpValue)
        {
            var scale = Context.Resources.DisplayMetrics.Density;
            return (int)((dpValue * scale) + 0.5);
        }
        
        /// <summary>
        /// Wires the two birth buttons. Both store a templated portal URL with a {0} slot on the
        /// parent's view model, open the web view with their title and clear the tab selection.
        /// Only the register button sends an analytics event.
        /// </summary>
        private void InitBirthStatusButton()
        {
            _fetusBirthRegisterButton.Click += (sender, e) =>
            {
                // 表示するページのURLを渡して、遷移させる
                _parentView.MainViewModel.Request = new UrlRequest("https://www.portal.example/birthregister/input/{0}");

                _parentView.ShowHomeWebView("出産の状態 登録");
                _parentView.ClearRadioButtonCheckedStatus();
                GAManager.SendEvent("赤ちゃんホーム", "タップ", Resources.GetString(Resource.String.ifBornTapHereMessage));
            };
            
            _childBirthButton.Click += (sender, e) =>
            {
                _parentView.MainViewModel.Request = new UrlRequest("https://www.portal.example/birth/index/{0}");
                _parentView.ShowHomeWebView("出産時の情報");
                _parentView.ClearRadioButtonCheckedStatus();
            };
        }

        /// <summary>
        /// Shows the child names in a horizontal RecyclerView. The adapter made here is reused by
        /// ReloadHomeView, which only resets its content.
        /// </summary>
        private void InitChildNameListViewArea()
        {
            LinearLayoutManager layoutManager = new LinearLayoutManager(Context);
            layoutManager.Orientation = LinearLayoutManager.Horizontal;
            _childListView.SetLayoutManager(layoutManager);

            this._childListadapter = new ChildListViewAdapter(this.Context);
            this._childListadapter.SetChildContent(HomeViewModel.MainViewChildsList, HomeViewModel.SelectedChildId);
            _childListadapter.ItemClick += OnChildNameItemClick;
            _childListView.SetAdapter(_childListadapter);
            
        }

        /// <summary>
        /// 子どもの名前がクリックされたときのメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="position"></param>
        private void OnChildNameItemClick(object sender,int position)
        {
            // クリックされた子どもの存在確認
            if (HomeViewModel.MainViewChildsList != null && 
                position < HomeViewModel.MainViewChildsList.Count)
            {
                HomeViewModel.SelectedChildId = HomeViewModel.MainViewChildsList[position].ChildId;

                if (HomeViewModel.CurrentChild.ChildType == 1 ) { 
                    GAManager.SendEvent("子どもホーム", "タップ", "子どもボタン");
                }
                else
                {
                    GAManager.SendEvent("赤ちゃんホーム", "タップ", "赤ちゃんボタン");
                }
            }

            ReloadHomeView();
        }
        /// <summary>
        /// Builds a new grid adapter on every reload and sets this fragment as the click listener.
        /// The grid is 280dp tall for an odd item count and 184dp for an even one, so 3 items give
        /// 280dp and 4 give 184dp.
        /// </summary>
        private void InitRecordIcon() {

            _recordGridViewAdapter = new GridViewAdapter(this.Context, this.BindingContext as IMvxAndroidBindingContext, HomeViewModel.RecordContentsList);
            _recordGridView.Adapter = _recordGridViewAdapter;
            _recordGridView.OnItemClickListener = this;

            _recordGridViewAdapter.SetRecordContentsList(HomeViewModel.RecordContentsList);
            _recordGridViewAdapter.NotifyDataSetChanged();

            if (HomeViewModel.RecordContentsList.Count % 2 != 0)
            {
                _recordGridView.LayoutParameters.Height = DipToPx(280);
            }
            else {
                _recordGridView.LayoutParameters.Height = DipToPx(184);
            }
        }

        /// <summary>
        /// Inflated with a null root, so the item layout's own root params are not applied; the
        /// pager adapter places the page.
        /// </summary>
        private View InflateRecommendItemView()
        {
            return LayoutInflater.From(Context).Inflate(Resource.Layout.Item_RecommendView, null);
        }

        private View InflateExtraView()
        {
            return LayoutInflater.From(Context).Inflate(Resource.Layout.Item_RecommendViewExtra, null);
        }

        /// <summary>
        ///「おすすめ」のViewPagerの初期化
        /// </summary>
        private void InitRecommendViewArea()
        {
            if (_recommendViewList == null)
                _recommendViewList = new List<View>();

            CreateRecommendViewList();

            // 画面上の記事部分にデータを挿入する
            BindingChildData();

            RecommendViewAdapter pagerAdapter = new RecommendViewAdapter(Context, _recommendViewList);
            pagerAdapter.ItemClick += OnRecommendItemClick;
            _recommendView.Adapter = pagerAdapter;

            _recommendView.SetCurrentItem(0, true);
        }

        /// <summary>
        /// 「おすすめ」のViewPagerに表示されるView一覧を作成する
        /// </summary>
        private void CreateRecommendViewList()
        {
            _recommendViewList = new List<View>();

            for (int i = 0; i < HomeViewModel.AnniversaryContents.Count; i++)
            {
                _recommendViewList.Add(InflateRecommendItemView());
            }
            
            if (Settings.Local.Get("SettingServiceKey_IsShowSelviroLineLink", false))
            {
                _recommendViewList.Insert(0, InflateExtraView());
            }

            _recommendViewList.Add(InflateExtraView());
        }

        /// <summary>
        /// 記事部分にデータを挿入する
        /// </summary>
        private void BindingChildData()
        {
            // The same local flag decides whether page 0 is the banner in CreateRecommendViewList
            // and OnRecommendItemClick, so all three must read it alike.
            var enabledZenleroLine = Settings.Local.Get("SettingServiceKey_IsShowSelviroLineLink", false);

            for (var i = 0; i < HomeViewModel.RecommendCountWithoutPregnancyBirthInfo; i++)
            {
                if(!enabledZenleroLine)
                {
                    _recommendViewList[i].FindViewById<TextView>(Resource.Id.RecommendTitle).Text = HomeViewModel.AnniversaryContents[i].Title;
                    _recommendViewList[i].FindViewById<ImageView>(Resource.Id.RecommendIcon).SetImageResource(FileUtil.GetDrawResourceID(this.Context, HomeViewModel.AnniversaryContents[i].IconName));
                }
                else
                {
                    if (i == 0)
                    {
                        _recommendViewList[0].FindViewById<ImageView>(Resource.Id.ExtraItemImageView).SetImageResource(Resource.Drawable.line_selviro_bnr_mono);
                        _recommendViewList[0].FindViewById<ImageView>(Resource.Id.ExtraItemImageView).SetScaleType(ImageView.ScaleType.FitXy);
                    }
                    else
                    {
                        _recommendViewList[i].FindViewById<TextView>(Resource.Id.RecommendTitle).Text = HomeViewModel.AnniversaryContents[i - 1].Title;
                        _recommendViewList[i].FindViewById<ImageView>(Resource.Id.RecommendIcon).SetImageResource(FileUtil.GetDrawResourceID(this.Context, HomeViewModel.AnniversaryContents[i - 1].IconName));
                    }
                }
            }

            int infoNaviImageID = HomeViewModel.CurrentChild.ChildType.Equals(0) ? Resource.Drawable.img_info_fetus_xxhdpi : Resource.Drawable.img_info_infant_xxhdpi;
            _recommendViewList[_recommendViewList.Count - 1].FindViewById<ImageView>(Resource.Id.ExtraItemImageView).SetImageResource(infoNaviImageID);
        }

        /// <summary>
        /// 「おすすめ」のViewPagerのカレントViewのインジケータを初期化する
        /// </summary>
        private void InitRecommendViewIndicator()
        {
            int currentChildCount = _recommendViewIndicator.ChildCount;
            if (layout == null)
            {
                layout = new RadioGroup.LayoutParams(DipToPx(6), DipToPx(6));
                layout.SetMargins(DipToPx(5.05), 0, DipToPx(5.05), 0);
            }

            while (!currentChildCount.Equals(HomeViewModel.RecommendCountWithoutPregnancyBirthInfo + 1))
            {
                // View個数が多すぎる場合
                if (currentChildCount.CompareTo(HomeViewModel.RecommendCountWithoutPregnancyBirthInfo + 1) > 0)
                {
                    // 先頭のViewを削除する
                    _recommendViewIndicator.RemoveViewAt(0);
                    currentChildCount--;
                }
                // View個数が足りない場合 
                else
                {
                    // Each dot is a non-clickable radio button with its button image cleared, so
                    // only the selector background shows the selected state.
                    RadioButton radioButton = new RadioButton(Context)
;
                    radioButton.SetBackgroundResource(Resource.Drawable.RecommendViewIndicatorSelector);
                    radioButton.SetButtonDrawable(null);
                    radioButton.Clickable = false;
                    //左端から、Viewを生成している
                    _recommendViewIndicator.AddView(radioButton, layout);
                    currentChildCount++;

                }
            }

            ((RadioButton)_recommendViewIndicator.GetChildAt(0)).Checked = true;
        }

        #region ViewPagerScrollEvent

        /// <summary>
        /// Not needed; only the selected page matters to the indicator.
        /// </summary>
        public void OnPageScrollStateChanged(int state)
        { 
            
         }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
           
            // 0ページ目: position=0, 1ページ目: position=1,....
        }

        /// <summary>
        /// Clears the group and checks the button at the new index, so there must be an indicator
        /// button for every reachable page.
        /// </summary>
        public void OnPageSelected(int position)
        {
            _recommendViewIndicator.ClearCheck();
            ((RadioButton)_recommendViewIndicator.GetChildAt(position)).Checked = true;
            GAManager.SendEvent("子どもホーム・赤ちゃんホーム_カルーセル", "フリック", "カルーセル");
        }

        /// <summary>
        /// おすすめView タップした時に、おすすめ、知っておきたいページに行く。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="position"></param>
        private void OnRecommendItemClick(object sender, int position)
        {
            string tabTitle = null;

            if (position < HomeViewModel.RecommendCountWithoutPregnancyBirthInfo)
            {
                // Page 0 with the flag set is the banner, which opens in an external browser, so
                // no tab title is set.
                if(Settings.Local.Get("SettingServiceKey_IsShowSelviroLineLink", false) && position == 0)
                {
                    string urlString = "https://line.me/R/ti/p/%40examplecity";
                    OpenWebBrowser(urlString);
                }
                else if(Settings.Local.Get("SettingServiceKey_IsShowSelviroLineLink", false))
                {
                    // Pages after the banner are offset by one: page 2 shows content 1.
                    tabTitle = HomeViewModel.AnniversaryContents[position - 1].Title;

                    _parentView.MainViewModel.Request = new UrlRequest("https://www.portal.example/" + HomeViewModel.AnniversaryContents[position - 1].LinkURL);

                    _parentView.ShowHomeWebView(tabTitle);
                }
                else
                {
                    tabTitle = HomeViewModel.AnniversaryContents[position].Title;
                    _parentView.MainViewModel.Request = new UrlRequest("https://www.portal.example/" + HomeViewModel.AnniversaryContents[position].LinkURL);

                    _parentView.ShowHomeWebView(tabTitle);
                }
            }
            else if (position == HomeViewModel.RecommendCountWithoutPregnancyBirthInfo)
            {
                tabTitle = HomeViewModel.CurrentChild.ChildType.Equals(0) ? "知っておきたい妊娠・出産情報" : "知っておきたい子育て情報";
                string LinkURL = "https://www.portal.example/Sidereader/RecommendAll";
                _parentView.MainViewModel.Request = new UrlRequest(LinkURL);
                _parentView.ShowHomeWebView(tabTitle);
            }

            _parentView.ClearRadioButtonCheckedStatus();


            GAManager.SendEvent("子どもホーム・赤ちゃんホーム_カルーセル", "タップ", tabTitle);
        }
        #endregion

        #region MyPlan
        /// <summary>
        /// Replaces the contents of the plan container with the children of the item_MyPlan layout
        /// and keeps references to its text and image views. The container then becomes
        /// _kenshinLink, whose tap reads MyPlan.LinkUrl at tap time.
        /// </summary>
        private void CreateMyPlanView() 
        {

            LinearLayout firstLinSub = ThisView.FindViewById<LinearLayout>(Resource.Id.HomeViewKenshinLinkLinearLayout);

            firstLinSub.RemoveAllViews();
            
            LinearLayout linear2Sub = (LinearLayout)(Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.item_MyPlan, null);

            _kenshinTextView = linear2Sub.FindViewById<TextView>(Resource.Id.HomeViewKenshinTextView);
            _arrowRightImageView = linear2Sub.FindViewById<ImageView>(Resource.Id.HomeViewArrowRightImageView);
            _myPlanImageView = linear2Sub.FindViewById<ImageView>(Resource.Id.HomeViewMyPlanImageView);

            // The children are copied to a list first, because removing them while walking by
            // index would shift the remaining indices and skip views.
            List<View> viewList = new List<View>();
            for (int i = 0; i < linear2Sub.ChildCount; i++)
            {
                viewList.Add(linear2Sub.GetChildAt(i));
            }

            foreach (View view in viewList)
            {
                linear2Sub.RemoveView(view);
                firstLinSub.AddView(view);    
            }

            _kenshinLink = firstLinSub;
            _kenshinLink.Click += (sender, e) => {
                string tabTitle = "妊娠・出産・子育て支援プラン";
                ParentView.MainViewModel.Request = new UrlRequest("https://www.portal.example/" + HomeViewModel.MyPlan.LinkUrl);
                ParentView.ClearRadioButtonCheckedStatus();
                ParentView.ShowHomeWebView(tabTitle);
            };
        }


        /// <summary>
        /// Styles the plan row only when a plan text exists. Only a negative ImgColor falls back to
        /// ImgColor_1; other values are cast as they are. The arrow shows and the row is clickable
        /// only when the plan has a LinkUrl.
        /// </summary>
        private void ReloadMyPlanView()
        {
            ChildIconColorType childIconTypeColor;

            childIconTypeColor = HomeViewModel.CurrentChild.ImgColor >= 0 ? (ChildIconColorType)HomeViewModel.CurrentChild.ImgColor : ChildIconColorType.ImgColor_1;

            string stgc2 = EnumUtil<ChildIconColorType>.DisplayDescription(childIconTypeColor);
            Color childIconColor2 = Color.ParseColor("#" + stgc2);

            string stgc3 = EnumUtil<ChildIconColorType>.DisplayShortName(childIconTypeColor);
            Color shadowColor = Color.ParseColor("#" + stgc3);

            var childItemIconColorList = new ColorStateList(
                new int[][] {
                        new int[]{},
                }, new int[] {
                        childIconColor2
                }
            );

            if (HomeViewModel.MyPlan != null && !string.IsNullOrEmpty(HomeViewModel.MyPlan.Plan))
            {

                // The first state set needs both pressed and enabled to match; the empty set after
                // it matches anything else, so the text is shadow-colored while pressed and
                // accent-colored otherwise.
                int[] tagColor2 = { shadowColor, childIconColor2 };
                int[][] state7 = new int[][]{
                        new int[] { Android.Resource.Attribute.StatePressed, Android.Resource.Attribute.StateEnabled },
                        new int[] { }};

                ColorStateList stateListCol = new ColorStateList(state7, tagColor2);

                _kenshinTextView.SetTextColor(stateListCol);

                _kenshinTextView.Text = HomeViewModel.MyPlan.Plan;

                //Nullの時もあるのでチェック
                if (HomeViewModel.MyPlan != null && !string.IsNullOrEmpty(HomeViewModel.MyPlan.LinkUrl))
                {
                    _arrowRightImageView.Visibility = ViewStates.Visible;
                    _kenshinLink.Clickable = true;
                    _arrowRightImageView.SetImageResource(Resource.Drawable.arrow_right_s_blue_xxhdpi);
                    _arrowRightImageView.SetImageDrawable(MetricsUtil.TintDrawable(_arrowRightImageView.Drawable, childItemIconColorList));
                }
                else
                {
                    _arrowRightImageView.Visibility = ViewStates.Gone;
                    _kenshinLink.Clickable = false;
                }

                _myPlanImageView.SetImageResource(Resource.Drawable.icon_myplan_blue_xxhdpi);
                _myPlanImageView.SetImageDrawable(MetricsUtil.TintDrawable(_myPlanImageView.Drawable, childItemIconColorList));

                _kenshinLink.SetBackgroundColor(Color.White);
                // SetPadding takes raw pixels, so this top padding is 5 px at any density.
                _kenshinLink.SetPadding(0, 5, 0, 0);

            }

        }

        /// <summary>
        /// Shows the random plan link when the view model asks for it, hides it otherwise. In
        /// themed mode the text takes the accent color, and the icon and arrow follow the color,
        /// with unknown values falling back to the orange pair.
        /// </summary>
        private void ReloadMyPlanForRandomView()
        {

            if (HomeViewModel.ShouldShowMyPlanFBLink)
            {

                if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
                {
                    ChildIconColorType childIconTypeColor;

                    childIconTypeColor = HomeViewModel.CurrentChild.ImgColor >= 0 ? (ChildIconColorType)HomeViewModel.CurrentChild.ImgColor : ChildIconColorType.ImgColor_1;

                    string stg = EnumUtil<ChildIconColorType>.DisplayDescription(childIconTypeColor);
                    Color childIconColor = Color.ParseColor("#" + stg);

                    _MPFBTextView.SetTextColor(childIconColor);

                    int imageID = 0;
                    int rightArrowID = 0;

                    switch (childIconTypeColor)
                    {
                        case ChildIconColorType.ImgColor_0:
                            imageID = Resource.Drawable.icon_qa_pink_xxhdpi;
                            rightArrowID = Resource.Drawable.arrow_right_s_pink_xxhdpi;
                            break;
                        case ChildIconColorType.ImgColor_1:
                            imageID = Resource.Drawable.icon_qa_orange_xxhdpi;
                            rightArrowID = Resource.Drawable.arrow_right_s_orange_xxhdpi;
                            break;
                        case ChildIconColorType.ImgColor_2:
                            imageID = Resource.Drawable.icon_qa_green_xxhdpi;
                            rightArrowID = Resource.Drawable.arrow_right_s_green_xxhdpi;
                            break;
                        case ChildIconColorType.ImgColor_3:
                            imageID = Resource.Drawable.icon_qa_red_xxhdpi;
                            rightArrowID = Resource.Drawable.arrow_right_s_red_xxhdpi;
                            break;
                        case ChildIconColorType.ImgColor_4:
                            imageID = Resource.Drawable.icon_qa_blue_xxhdpi;
                            rightArrowID = Resource.Drawable.arrow_right_s_blue_xxhdpi;
                            break;
                        default:
                            imageID = Resource.Drawable.icon_qa_orange_xxhdpi;
                            rightArrowID = Resource.Drawable.arrow_right_s_orange_xxhdpi;
                            break;
                    }

                    Drawable drawable = AppCompatResources.GetDrawable(Activity, imageID);
                    Drawable drawable4 = AppCompatResources.GetDrawable(Activity, rightArrowID);

                    // SetCompoundDrawables draws nothing without bounds; these are raw pixel
                    // sizes, 75x55 for the icon and 21x30 for the arrow.
                    drawable.SetBounds(0, 0, 75, 55);
                    drawable4.SetBounds(0, 0, 21, 30);

                    _MPFBTextView.SetCompoundDrawables(drawable, null, drawable4, null);
                }

                // The text and visibility are set whether or not theming is on.
                _MPFBTextView.Text = HomeViewModel.MyPlanForRandom.Plan;
                _MPFBTextView.Visibility = ViewStates.Visible;
            }
            else
            {
                _MPFBTextView.Visibility = ViewStates.Gone;
            }
        }
        #endregion


        #region Dialog

        /// <summary>
        /// Hands the URL to whatever app handles ACTION_VIEW for it; StartActivity throws
        /// ActivityNotFoundException to the caller if none exists.
        /// </summary>
        private void OpenWebBrowser(string url)
        {
            var uri = Android.Net.Uri.Parse(url);
            var intent = new Intent(Intent.ActionView, uri);
            Context.StartActivity(intent);
        }


        /// <summary>
        /// Null-guarded because the bar only exists after PrepareView has run.
        /// </summary>
        public void HideDatasyncBar()
        {
            if (bar != null)
            {
                bar.Visible = false;
            }
        }

        /// <summary>
        /// Decides whether the useful info text overflows by checking whether its last laid-out
        /// line is ellipsized. It marks the text as over when it is, and as read when it fits. With
        /// no lines yet, only the over flag is reset to false; while the notice view is showing,
        /// nothing changes.
        /// </summary>
        public void ChangeUsefulInfoView() {
            if (HomeViewModel.IsShowNoticeView)
            {
                return;
            }
            int lineC = _usefulInfoTextView.LineCount;
            HomeViewModel.IsUsefulInfoOver = false;
            if (lineC > 0)
            {

                if (_usefulInfoTextView.Layout.GetEllipsisCount(lineC - 1) > 0)
                {
                    HomeViewModel.IsUsefulInfoOver = true;
                }
                else
                {
                    HomeViewModel.IsUsefulInfoRead = true;
                }                
            }
        }
        #endregion

        /// <summary>
        /// Record grid tap: opens the web view titled with the item's title, clears the tab bar,
        /// runs the view model's record command with the item, and sends an analytics event under
        /// the current category.
        /// </summary>
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            string tabTitle;
            HomeViewModel.RecordItemContent recordItem = HomeViewModel.RecordContentsList[position];
            
            tabTitle = HomeViewModel.RecordContentsList[position].RecordItemTitle;
            _parentView.ShowHomeWebView(tabTitle);
            _tabBar.ClearCheck();
            HomeViewModel.RecordContentSelectedCommand.Execute(recordItem);

            GAManager.SendEvent(EventCategory, "タップ", recordItem.RecordItemTitle);
        }
    }
}
