// The GarviDor.Droid library's resource designer: the ids its code uses, filled from the app head's designer at start.
#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("GarviDor.Droid.Resource", IsApplication=false)]

namespace GarviDor.Droid
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource
    {
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public partial class Id
        {
            public static int actionBarNextDateBtn = 0;
            public static int actionBarPrevDateBtn = 0;
            public static int actionBarTitle = 0;
            public static int AllRecommendButton = 0;
            public static int AMonthBeforeNotificationCheckBox = 0;
            public static int arrowPic = 0;
            public static int AWeekBeforeNotificationCheckBox = 0;
            public static int baby_linearLayout = 0;
            public static int BabyLoginButton = 0;
            public static int babyRegister_linearLayout = 0;
            public static int babyRegisterAffirmContentsViewChildIconImage = 0;
            public static int babyRegisterColorRadioBlueButton = 0;
            public static int babyRegisterColorRadioGreenButton = 0;
            public static int babyRegisterColorRadioRedButton = 0;
            public static int babyRegisterColorRadioYellowButton = 0;
            public static int babyRegisterGenderBoyRadioButton = 0;
            public static int babyRegisterGenderGirlRadioButton = 0;
            public static int babyRegisterGenderUnknownRadioButton = 0;
            public static int babyRegisterIconColorRadioGroup = 0;
            public static int babyRegisterInputViewBirthdayTextView = 0;
            public static int babyRegisterScrollView = 0;
            public static int birthButtonArea = 0;
            public static int btnSetPickerToday = 0;
            public static int calendarWebView = 0;
            public static int child_linearLayout = 0;
            public static int ChildIcon = 0;
            public static int ChildListCount = 0;
            public static int childNotificationSwitch = 0;
            public static int childRegister_linearLayout = 0;
            public static int childRegisterAffirmContentsViewChildIconImage = 0;
            public static int childRegisterColorRadioBlueButton = 0;
            public static int childRegisterColorRadioGreenButton = 0;
            public static int childRegisterColorRadioRedButton = 0;
            public static int childRegisterColorRadioYellowButton = 0;
            public static int ChildRegisterFinishImageView = 0;
            public static int ChildRegisterFinishTextView = 0;
            public static int childRegisterGenderBoyRadioButton = 0;
            public static int childRegisterGenderDescriptionTextView = 0;
            public static int childRegisterGenderGirlRadioButton = 0;
            public static int childRegisterGenderUnknownRadioButton = 0;
            public static int childRegisterIconColorRadioGroup = 0;
            public static int childRegisterIconImageRadioGroup = 0;
            public static int childRegisterImage01RadioRedButton = 0;
            public static int childRegisterImage02RadioRedButton = 0;
            public static int childRegisterImage03RadioRedButton = 0;
            public static int childRegisterImage04RadioRedButton = 0;
            public static int childRegisterImage05RadioRedButton = 0;
            public static int childRegisterInputViewBirthdayTextView = 0;
            public static int ChildRegisterLorrimexLinearLayout = 0;
            public static int childRegisterScrollView = 0;
            public static int ChildRegisterSexRadioBackViewIsFemaleSelected = 0;
            public static int ChildRegisterSexRadioBackViewIsMaleSelected = 0;
            public static int ChildRegisterSexRadioBackViewIsUnknownSelected = 0;
            public static int close = 0;
            public static int CloseDialog = 0;
            public static int CloseDialogImg = 0;
            public static int CloseGuestDialog = 0;
            public static int CloseLinearLayout = 0;
            public static int ClosePopup = 0;
            public static int CloseUsefulInfoDetailDialog = 0;
            public static int CommonWebView_WebView = 0;
            public static int container = 0;
            public static int CooperationDialogContent = 0;
            public static int CooperationDialogTitle = 0;
            public static int dailyScheduleListView = 0;
            public static int DeleteCooperation = 0;
            public static int detailScheduleViewPager = 0;
            public static int dialogCancel = 0;
            public static int dialogMessageField = 0;
            public static int DialogTitleTextView = 0;
            public static int EventNotificationSwitch = 0;
            public static int ExtraItemImageView = 0;
            public static int facebook_login_button = 0;
            public static int FetusRegisterButton = 0;
            public static int FifthButton = 0;
            public static int FifthButtonImg = 0;
            public static int FifthButtonText = 0;
            public static int FirstButton = 0;
            public static int FirstButtonImg = 0;
            public static int FirstButtonText = 0;
            public static int ForthButton = 0;
            public static int ForthButtonImg = 0;
            public static int ForthButtonText = 0;
            public static int gaSwitch = 0;
            public static int GenderLinear = 0;
            public static int GotoAccountSetting = 0;
            public static int Header = 0;
            public static int HomeViewArrowRightImageView = 0;
            public static int HomeViewChildBirthButton = 0;
            public static int HomeViewChildDetailArea = 0;
            public static int HomeViewChildIconImageView = 0;
            public static int HomeViewChildListArea = 0;
            public static int HomeViewChildNameButton = 0;
            public static int HomeViewChildNameTextView = 0;
            public static int HomeViewFetusBirthRegisterButton = 0;
            public static int HomeViewKenshinLinkLinearLayout = 0;
            public static int HomeViewKenshinTextView = 0;
            public static int HomeViewMyPlanImageView = 0;
            public static int HomeViewRandomMyPlanText = 0;
            public static int HomeViewRecommendView = 0;
            public static int HomeViewRecommendViewIndicator = 0;
            public static int HomeViewRootLayout = 0;
            public static int HomeViewUsefulInfoArea = 0;
            public static int HomeViewUsefulInfoDetailButton = 0;
            public static int HomeViewUsefulInformationNewFit = 0;
            public static int HomeViewUsefulInformationNewOver = 0;
            public static int HomeViewUsefulInfoTextViewFit = 0;
            public static int HomeWebViewChildBar = 0;
            public static int HomeWebViewRootLayout = 0;
            public static int hospitalInfo = 0;
            public static int hospitalName = 0;
            public static int Icon = 0;
            public static int IDLinkOpen = 0;
            public static int IDLinkOpenImg = 0;
            public static int IDLinkOpenText = 0;
            public static int image_checkbox_selected = 0;
            public static int IsDeleteLinearLayout = 0;
            public static int IsExpand = 0;
            public static int itemDividerRow = 0;
            public static int keyboardToolViewFinish = 0;
            public static int keyboardToolViewFoucsDown = 0;
            public static int keyboardToolViewFoucsUp = 0;
            public static int legendButton = 0;
            public static int LGTitle = 0;
            public static int LGTitleByPriverelLogo = 0;
            public static int listview_genre_select = 0;
            public static int LoadingBarImageView = 0;
            public static int LoadingBarLayout = 0;
            public static int LoginConfirmViewDividerView = 0;
            public static int LoginConfirmViewForeignAndFAQLinearLayout = 0;
            public static int LoginConfirmViewOpenMultiLanguageTextView = 0;
            public static int LoginFAQTextView = 0;
            public static int LoginInAccount = 0;
            public static int LoginInAccountImg = 0;
            public static int LoginInAccountText = 0;
            public static int loginNewAccountViewFacebookLoginLinearLayout = 0;
            public static int loginNewAccountViewGmailLoginButton = 0;
            public static int loginNewAccountViewLGLoginButton = 0;
            public static int loginNewAccountViewLnLnIDLoginButton = 0;
            public static int loginNewAccountViewMailAddrLoginButton = 0;
            public static int loginNewAccountViewMicrosoftLoginButton = 0;
            public static int loginNewAccountViewTwitterLoginLinearLayout = 0;
            public static int loginNewAccountViewUidLoginButton = 0;
            public static int LoginProfileDialogButton = 0;
            public static int LoginProfileDialogTextView = 0;
            public static int LoginProfileGenreButton = 0;
            public static int LoginProfileInputViewAreaInfoTextView = 0;
            public static int LoginProfileInputViewBirthdayTextView = 0;
            public static int LoginProfileInputViewFemaleRadioButton = 0;
            public static int LoginProfileInputViewGenderDescriptionTextView = 0;
            public static int LoginProfileInputViewMaleRadioButton = 0;
            public static int LoginProfileInputViewNeutralRadioButton = 0;
            public static int LoginProfileInputViewPostcodeEditText = 0;
            public static int LoginProfileInputViewScrollView = 0;
            public static int LoginProfileInputViewSexRadioBackViewIsFemaleSelected = 0;
            public static int LoginProfileInputViewSexRadioBackViewIsManSelected = 0;
            public static int LoginProfileInputViewSexRadioBackViewIsNeturalSelected = 0;
            public static int LoginProfileInputViewZipCodeSampleTextView = 0;
            public static int MailButton = 0;
            public static int MainMenu = 0;
            public static int MainViewCityNewsCountTextView = 0;
            public static int mainViewDivider = 0;
            public static int MainViewFragmentContainer = 0;
            public static int MainViewLinearLayout = 0;
            public static int MainViewTabBar = 0;
            public static int MainViewTabDivider = 0;
            public static int MainViewTitle = 0;
            public static int MainViewToolbar = 0;
            public static int MainWebView = 0;
            public static int maternityArrowPic = 0;
            public static int maternityCheckButton = 0;
            public static int MenuViewListView = 0;
            public static int MenuViewMenuContentTextView = 0;
            public static int Name = 0;
            public static int newSettingMenuListView = 0;
            public static int NothingButton = 0;
            public static int NoticeListView = 0;
            public static int NoticeViewItemDateTxt = 0;
            public static int NoticeViewItemMessage = 0;
            public static int notificationSwitch = 0;
            public static int open = 0;
            public static int OpenBabyRegisterView = 0;
            public static int OpenChildRegister = 0;
            public static int OpenChildRegisterView = 0;
            public static int OpenGestationMethodViewCommand = 0;
            public static int OpenGuestBackupView = 0;
            public static int OpenIDView = 0;
            public static int OpenLoginHasAccount = 0;
            public static int OpenLoginNewAccount = 0;
            public static int OpenMultiLanguage = 0;
            public static int OpenParentingMethodViewCommand = 0;
            public static int PersonalInfoTextView = 0;
            public static int pregnancyNotificationSwitch = 0;
            public static int progressmessage = 0;
            public static int PushTime = 0;
            public static int qr_scanner_container = 0;
            public static int qrCancelBtn = 0;
            public static int qrDescription = 0;
            public static int qrSkipBtn = 0;
            public static int RadioButtonCityInformationsButton = 0;
            public static int RadioButtonDiaryButton = 0;
            public static int RadioButtonHomeButton = 0;
            public static int RecommendAreaLeftButton = 0;
            public static int RecommendAreaRightButton = 0;
            public static int RecommendIcon = 0;
            public static int RecommendTitle = 0;
            public static int RecordContentIcon = 0;
            public static int RecordContentTitle = 0;
            public static int RecordGridView = 0;
            public static int RregulationTextView = 0;
            public static int scheduleChildName = 0;
            public static int scheduleDetailButton = 0;
            public static int scheduleDetailButtonTxt = 0;
            public static int scheduleDetailItemVaccineTitle = 0;
            public static int scheduleDetailSectionTxt = 0;
            public static int scheduleDetailSubHeaderImg = 0;
            public static int scheduleDetailSubHeaderTxt = 0;
            public static int scheduleMemoButton = 0;
            public static int scheduleMemoEditor = 0;
            public static int scheduleMemoViewTag = 0;
            public static int scheduleReservation = 0;
            public static int ScheduleTimePicker = 0;
            public static int SecondButton = 0;
            public static int SecondButtonImg = 0;
            public static int SecondButtonText = 0;
            public static int settingMenuListView = 0;
            public static int SevenButton = 0;
            public static int SevenButtonImg = 0;
            public static int SevenButtonText = 0;
            public static int SixthButton = 0;
            public static int SixthButtonImg = 0;
            public static int SixthButtonText = 0;
            public static int SkipPage = 0;
            public static int SolneraTabBarLinear = 0;
            public static int splash_image = 0;
            public static int SupportButon = 0;
            public static int SupportScrollView = 0;
            public static int text_genre_title = 0;
            public static int ThirdButton = 0;
            public static int ThirdButtonImg = 0;
            public static int ThirdButtonText = 0;
            public static int ThreeDaysBeforeNotificationCheckBox = 0;
            public static int TodayNotificationCheckBox = 0;
            public static int TwitterDialogContent = 0;
            public static int TwitterDialogTitle = 0;
            public static int txtDetailVaccineName = 0;
            public static int txtVersion = 0;
            public static int UseFacebookLogin = 0;
            public static int UsefulInfoDetailDialogText = 0;
            public static int UsefulInfoDetailDialogTitleDown = 0;
            public static int UsefulInfoDetailDialogTitleUp = 0;
            public static int UsefulInfoDialog = 0;
            public static int UseGmailLogin = 0;
            public static int UselnIDLogin = 0;
            public static int UseMailLogin = 0;
            public static int UseMicrosoftLogin = 0;
            public static int UseUIDLogin = 0;
            public static int vaccineNotificationSwitch = 0;
            public static int vaccineSchedulerLoginButton = 0;
            public static int ValsatoLogo = 0;
            public static int WebView_CloseButton = 0;
            public static int YesterdayNotificationCheckBox = 0;
            public static int ZenleroButton = 0;

            static Id()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id()
            {
            }
        }

        public partial class Layout
        {
            public static int AccountExistDialogView = 0;
            public static int BabyRegisterAffirmContentsView = 0;
            public static int BabyRegisterContentsView = 0;
            public static int CalendarLegendView = 0;
            public static int CalendarView = 0;
            public static int ChildRegisterAffirmContentsView = 0;
            public static int ChildRegisterContentsView = 0;
            public static int ChildRegisterFinishContentsView = 0;
            public static int CommonWebView = 0;
            public static int DailyScheduleActionBar = 0;
            public static int DailyScheduleView = 0;
            public static int DatePicker = 0;
            public static int DatePickerTitle = 0;
            public static int DateTimePicker = 0;
            public static int DialogContent = 0;
            public static int DialogTitle = 0;
            public static int GA = 0;
            public static int GuestAccountDialog = 0;
            public static int GuestBackupView = 0;
            public static int HealthCareDisplayView = 0;
            public static int HealthCareInputView = 0;
            public static int HomeView = 0;
            public static int HomeWebView = 0;
            public static int IDCooperationPopupView = 0;
            public static int IDLinkSettingView = 0;
            public static int IDLinkWebView = 0;
            public static int Item_ChildList = 0;
            public static int Item_GenreSelectView = 0;
            public static int Item_LGScheduleChildName = 0;
            public static int Item_LGScheduleDetailButton = 0;
            public static int Item_LGScheduleDetailDividerRow = 0;
            public static int Item_LGScheduleDetailVaccine = 0;
            public static int Item_MenuRow = 0;
            public static int item_MyPlan = 0;
            public static int Item_NoticeRow = 0;
            public static int Item_RecommendView = 0;
            public static int Item_RecommendViewExtra = 0;
            public static int Item_RecordView = 0;
            public static int Item_ScheduleDetailItem = 0;
            public static int Item_ScheduleDetailMaternityCheck = 0;
            public static int Item_ScheduleDetailMemo = 0;
            public static int Item_ScheduleDetailSection = 0;
            public static int Item_ScheduleDetailSubHeader = 0;
            public static int Item_SettingMenuViewSection_Space = 0;
            public static int LGDailyDetailScheduleView = 0;
            public static int LoadingBar = 0;
            public static int LoginConfirmView = 0;
            public static int LoginNewAccountView = 0;
            public static int LoginProfileConfirmView = 0;
            public static int LoginProfileDialog = 0;
            public static int LoginProfileFinishView = 0;
            public static int LoginProfileGenreSelectView = 0;
            public static int LoginProfileInputAndroidView = 0;
            public static int MainView = 0;
            public static int MainViewToolBar = 0;
            public static int MenuView = 0;
            public static int MultiLanguageView = 0;
            public static int NewAccountBabyRegisterView = 0;
            public static int NewAccountChildRegisterView = 0;
            public static int NewAccountLoginProfileView = 0;
            public static int NoticeView = 0;
            public static int NoticeWebView = 0;
            public static int QRScanView = 0;
            public static int ReviewpopupDialog = 0;
            public static int SelectBabyOrChildView = 0;
            public static int SettingMenuView = 0;
            public static int SettingView = 0;
            public static int SoftKeyboardTopToolView = 0;
            public static int SplashScreen = 0;
            public static int SupportMenu_EmptyItem = 0;
            public static int SupportMenuView = 0;
            public static int TimePicker = 0;
            public static int TwitterAnnounceView = 0;
            public static int UsefulInfoDetailDialog = 0;
            public static int VaccineSchedulerLoginDialog = 0;
            public static int VerticalProgressDialog = 0;

            static Layout()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout()
            {
            }
        }

        public partial class Drawable
        {
            public static int app_bar_xxhdpi = 0;
            public static int arrow_right_s_blue_xxhdpi = 0;
            public static int arrow_right_s_green_xxhdpi = 0;
            public static int arrow_right_s_orange_xxhdpi = 0;
            public static int arrow_right_s_pink_xxhdpi = 0;
            public static int arrow_right_s_red_xxhdpi = 0;
            public static int btn_facebook_background = 0;
            public static int btn_gmail_background = 0;
            public static int btn_idlink_background = 0;
            public static int btn_lnlnid_background = 0;
            public static int btn_mail_background = 0;
            public static int btn_microsoft_uid_background = 0;
            public static int btn_twitter_background = 0;
            public static int DailySchedulerChangeButtonBackground = 0;
            public static int GenderBoyButtonBackground_ThreeButton = 0;
            public static int GenderBoyButtonBackground_TwoButton = 0;
            public static int HomeViewChildListItemChildSelectedBackground = 0;
            public static int HomeViewChildListItemFetusSelectedBackground = 0;
            public static int HomeViewChildListItemSelector = 0;
            public static int ico_01_l_blue_xxhdpi = 0;
            public static int ico_01_s_on_xxhdpi = 0;
            public static int ico_01_s_xxhdpi = 0;
            public static int ico_02_l_blue_xxhdpi = 0;
            public static int ico_02_s_on_xxhdpi = 0;
            public static int ico_02_s_xxhdpi = 0;
            public static int ico_03_l_blue_xxhdpi = 0;
            public static int ico_03_s_on_xxhdpi = 0;
            public static int ico_03_s_xxhdpi = 0;
            public static int ico_04_l_blue_xxhdpi = 0;
            public static int ico_04_s_on_xxhdpi = 0;
            public static int ico_04_s_xxhdpi = 0;
            public static int ico_05_l_blue_xxhdpi = 0;
            public static int ico_05_s_on_xxhdpi = 0;
            public static int ico_05_s_xxhdpi = 0;
            public static int ico_boy_l_xxhdpi = 0;
            public static int ico_boy_s_on_xxhdpi = 0;
            public static int ico_boy_s_xxhdpi = 0;
            public static int ico_done_s_xxhdpi = 0;
            public static int ico_event_s_xxhdpi = 0;
            public static int ico_fetus_l_xxhdpi = 0;
            public static int ico_fetus_s_on_xxhdpi = 0;
            public static int ico_fetus_s_xxhdpi = 0;
            public static int ico_fetus_xxhdpi = 0;
            public static int ico_girl_l_xxhdpi = 0;
            public static int ico_girl_s_on_xxhdpi = 0;
            public static int ico_girl_s_xxhdpi = 0;
            public static int ico_guide_s_xxhdpi = 0;
            public static int ico_health_s_xxhdpi = 0;
            public static int ico_infant_boy_xxhdpi = 0;
            public static int ico_infant_girl_xxhdpi = 0;
            public static int ico_nosetting_l_xxhdpi = 0;
            public static int ico_nosetting_s_on_xxhdpi = 0;
            public static int ico_nosetting_s_xxhdpi = 0;
            public static int ico_will_s_xxhdpi = 0;
            public static int icon_advice_popup_blue_xxhdpi = 0;
            public static int icon_advice_popup_geen_xxhdpi = 0;
            public static int icon_advice_popup_orange_xxhdpi = 0;
            public static int icon_advice_popup_pink_xxhdpi = 0;
            public static int icon_advice_popup_red_xxhdpi = 0;
            public static int icon_myplan_blue_xxhdpi = 0;
            public static int icon_qa_blue_xxhdpi = 0;
            public static int icon_qa_green_xxhdpi = 0;
            public static int icon_qa_orange_xxhdpi = 0;
            public static int icon_qa_pink_xxhdpi = 0;
            public static int icon_qa_red_xxhdpi = 0;
            public static int img_info_fetus_xxhdpi = 0;
            public static int img_info_infant_xxhdpi = 0;
            public static int line_selviro_bnr_mono = 0;
            public static int logo_bypriverel_xxhdpi = 0;
            public static int logo_facebook_xxhdpi = 0;
            public static int logo_twitter_xxhdpi = 0;
            public static int MaternityHealthExamCheckBackground = 0;
            public static int pen8_xxhdpi = 0;
            public static int RecommendViewIndicatorSelector = 0;
            public static int RoundedCornerEditText = 0;
            public static int ScheduleButtonEditBackground = 0;
            public static int ScheduleButtonInputtingBackground = 0;
            public static int ScheduleButtonPrimaryBackground = 0;
            public static int ScheduleButtonSaveBackground = 0;
            public static int smallicon = 0;

            static Drawable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable()
            {
            }
        }

        public partial class String
        {
            public static int AppVersionName = 0;
            public static int Cancel = 0;
            public static int DatePickerTitle = 0;
            public static int DateTimePickerTitle = 0;
            public static int FailedToAuthenticateOnThisDevice = 0;
            public static int ifBornTapHereMessage = 0;
            public static int OK = 0;
            public static int PersonalInfo = 0;
            public static int Rregulation = 0;

            static String()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String()
            {
            }
        }

        public partial class Color
        {
            public static int ChildRegisterContentsViewClassChangeChildColorSelecter = 0;
            public static int DrawableHomeViewUsefulInfoBackgroundColor = 0;
            public static int LGDailyDetailScheduleAdapterBabyNameBackgroundColor = 0;
            public static int LGDailyDetailScheduleAdapterClassColor = 0;
            public static int LGDailyDetailScheduleAdapterClassTextColor = 0;
            public static int LGDailyDetailScheduleAdapterFetalNameBackgroundColor = 0;

            static Color()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Color()
            {
            }
        }

        public partial class Menu
        {
            public static int MainMenu = 0;

            static Menu()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Menu()
            {
            }
        }

        public partial class Xml
        {
            public static int analytics_config = 0;

            static Xml()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Xml()
            {
            }
        }

        public partial class Dimension
        {
            public static int BabyIconHeight = 0;
            public static int BabyIconLeftMargin = 0;
            public static int BabyIconRightMargin = 0;
            public static int BabyIconTopMargin = 0;
            public static int ChildIconHeight = 0;
            public static int ChildIconLeftMargin = 0;
            public static int ChildIconRightMargin = 0;
            public static int ChildIconTopMargin = 0;

            static Dimension()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Dimension()
            {
            }
        }

        public partial class Animation
        {
            public static int activitySlideInDown = 0;
            public static int activitySlideOutUp = 0;
            public static int customPopupViewSlideUp = 0;
            public static int customPopupViewSlideUpContrary = 0;

            static Animation()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Animation()
            {
            }
        }

        public partial class Style
        {
            public static int AlertDialogCustom = 0;
            public static int CustomAlertDialogTheme = 0;
            public static int ProgressDialog_Vertical = 0;
            public static int Theme_AppCompat_Dialog_Alert = 0;
            public static int TwitterDialog_Show = 0;

            static Style()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style()
            {
            }
        }

        public partial class Attribute
        {
            public static int state_empty = 0;
            public static int state_expanded = 0;

            static Attribute()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute()
            {
            }
        }
    }
}
#pragma warning restore 1591
