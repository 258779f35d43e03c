#pragma warning disable 1591

namespace ElvoRa.Droid {
    
    
    /// <summary>
    ///  Application 内のすべてのリソースへのアクセスに使用されるクラス。
    ///</summary>
    // テンプレート自動生成ツール Xamarin.Android.Build.Tasks により生成
    public partial class Resource {
        
        public partial class Drawable {
            
            static Drawable() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public partial class Id {
            // aapt リソース値: 2131230960
            public const int action0 = 2131230960;
            
            // aapt リソース値: 2131230961
            public const int actionBarLayout = 2131230961;
            
            // aapt リソース値: 2131230962
            public const int actionBarNextDateBtn = 2131230962;
            
            // aapt リソース値: 2131230963
            public const int actionBarPrevDateBtn = 2131230963;
            
            // aapt リソース値: 2131230964
            public const int actionBarTitle = 2131230964;
            
            // aapt リソース値: 2131230982
            public const int actions = 2131230982;
            
            // aapt リソース値: 2131230965
            public const int action_bar = 2131230965;
            
            // aapt リソース値: 2131230966
            public const int action_bar_activity_content = 2131230966;
            
            // aapt リソース値: 2131230967
            public const int action_bar_container = 2131230967;
            
            // aapt リソース値: 2131230968
            public const int action_bar_root = 2131230968;
            
            // aapt リソース値: 2131230969
            public const int action_bar_spinner = 2131230969;
            
            // aapt リソース値: 2131230970
            public const int action_bar_subtitle = 2131230970;
            
            // aapt リソース値: 2131230971
            public const int action_bar_title = 2131230971;
            
            // aapt リソース値: 2131230972
            public const int action_container = 2131230972;
            
            // aapt リソース値: 2131230973
            public const int action_context_bar = 2131230973;
            
            // aapt リソース値: 2131230974
            public const int action_divider = 2131230974;
            
            // aapt リソース値: 2131230975
            public const int action_image = 2131230975;
            
            // aapt リソース値: 2131230976
            public const int action_menu_divider = 2131230976;
            
            // aapt リソース値: 2131230977
            public const int action_menu_presenter = 2131230977;
            
            // aapt リソース値: 2131230978
            public const int action_mode_bar = 2131230978;
            
            // aapt リソース値: 2131230979
            public const int action_mode_bar_stub = 2131230979;
            
            // aapt リソース値: 2131230980
            public const int action_mode_close_button = 2131230980;
            
            // aapt リソース値: 2131230981
            public const int action_text = 2131230981;
            
            // aapt リソース値: 2131230983
            public const int activity_chooser_view_content = 2131230983;
            
            // aapt リソース値: 2131230984
            public const int @add = 2131230984;
            
            // aapt リソース値: 2131230985
            public const int adjust_height = 2131230985;
            
            // aapt リソース値: 2131230986
            public const int adjust_width = 2131230986;
            
            // aapt リソース値: 2131230987
            public const int alertTitle = 2131230987;
            
            // aapt リソース値: 2131230988
            public const int all = 2131230988;
            
            // aapt リソース値: 2131230723
            public const int AllRecommendButton = 2131230723;
            
            // aapt リソース値: 2131230720
            public const int ALT = 2131230720;
            
            // aapt リソース値: 2131230989
            public const int always = 2131230989;
            
            // aapt リソース値: 2131230721
            public const int AMonthBeforeNotificationCheckBox = 2131230721;
            
            // aapt リソース値: 2131230990
            public const int areaGAFooter = 2131230990;
            
            // aapt リソース値: 2131230991
            public const int areaVersion = 2131230991;
            
            // aapt リソース値: 2131230992
            public const int arrowPic = 2131230992;
            
            // aapt リソース値: 2131230993
            public const int @async = 2131230993;
            
            // aapt リソース値: 2131230994
            public const int auto = 2131230994;
            
            // aapt リソース値: 2131230995
            public const int automatic = 2131230995;
            
            // aapt リソース値: 2131230722
            public const int AWeekBeforeNotificationCheckBox = 2131230722;
            
            // aapt リソース値: 2131230724
            public const int BabyIcon = 2131230724;
            
            // aapt リソース値: 2131230725
            public const int BabyLoginButton = 2131230725;
            
            // aapt リソース値: 2131230996
            public const int babyRegisterGenderBoyRadioButton = 2131230996;
            
            // aapt リソース値: 2131230997
            public const int babyRegisterGenderGirlRadioButton = 2131230997;
            
            // aapt リソース値: 2131230998
            public const int babyRegisterGenderUnknownRadioButton = 2131230998;
            
            // aapt リソース値: 2131230999
            public const int babyRegisterHeightEditText = 2131230999;
            
            // aapt リソース値: 2131231000
            public const int babyRegisterInputViewBirthdayTextView = 2131231000;
            
            // aapt リソース値: 2131231001
            public const int babyRegisterNameEditText = 2131231001;
            
            // aapt リソース値: 2131231002
            public const int babyRegisterScrollView = 2131231002;
            
            // aapt リソース値: 2131231003
            public const int babyRegisterSexRadioGroup = 2131231003;
            
            // aapt リソース値: 2131231004
            public const int babyRegisterWeightEditText = 2131231004;
            
            // aapt リソース値: 2131231005
            public const int beginning = 2131231005;
            
            // aapt リソース値: 2131231006
            public const int birthButtonArea = 2131231006;
            
            // aapt リソース値: 2131231007
            public const int blocking = 2131231007;
            
            // aapt リソース値: 2131230726
            public const int ValsatoLogo = 2131230726;
            
            // aapt リソース値: 2131230727
            public const int ValsatoLogoArea = 2131230727;
            
            // aapt リソース値: 2131231008
            public const int bottom = 2131231008;
            
            // aapt リソース値: 2131231009
            public const int box_count = 2131231009;
            
            // aapt リソース値: 2131231010
            public const int btnSetPickerToday = 2131231010;
            
            // aapt リソース値: 2131231011
            public const int button = 2131231011;
            
            // aapt リソース値: 2131231012
            public const int buttonPanel = 2131231012;
            
            // aapt リソース値: 2131231013
            public const int calendarWebView = 2131231013;
            
            // aapt リソース値: 2131231014
            public const int cancel_action = 2131231014;
            
            // aapt リソース値: 2131231015
            public const int cancel_button = 2131231015;
            
            // aapt リソース値: 2131231016
            public const int center = 2131231016;
            
            // aapt リソース値: 2131231017
            public const int center_horizontal = 2131231017;
            
            // aapt リソース値: 2131231018
            public const int center_vertical = 2131231018;
            
            // aapt リソース値: 2131231019
            public const int checkbox = 2131231019;
            
            // aapt リソース値: 2131231020
            public const int childDividerRow = 2131231020;
            
            // aapt リソース値: 2131230729
            public const int ChildIcon = 2131230729;
            
            // aapt リソース値: 2131230730
            public const int ChildListCount = 2131230730;
            
            // aapt リソース値: 2131231021
            public const int childNotificationSwitch = 2131231021;
            
            // aapt リソース値: 2131231022
            public const int childRegisterAffirmContentsViewChildIconImage = 2131231022;
            
            // aapt リソース値: 2131231023
            public const int childRegisterColorRadioBlueButton = 2131231023;
            
            // aapt リソース値: 2131231024
            public const int childRegisterColorRadioGreenButton = 2131231024;
            
            // aapt リソース値: 2131231025
            public const int childRegisterColorRadioRedButton = 2131231025;
            
            // aapt リソース値: 2131231026
            public const int childRegisterColorRadioYellowButton = 2131231026;
            
            // aapt リソース値: 2131230731
            public const int ChildRegisterFinishGestationImageView = 2131230731;
            
            // aapt リソース値: 2131230732
            public const int ChildRegisterFinishImageView = 2131230732;
            
            // aapt リソース値: 2131230733
            public const int ChildRegisterFinishParentingImageView = 2131230733;
            
            // aapt リソース値: 2131230734
            public const int ChildRegisterFinishTextView = 2131230734;
            
            // aapt リソース値: 2131231027
            public const int childRegisterGenderBoyRadioButton = 2131231027;
            
            // aapt リソース値: 2131231028
            public const int childRegisterGenderDescriptionTextView = 2131231028;
            
            // aapt リソース値: 2131231029
            public const int childRegisterGenderGirlRadioButton = 2131231029;
            
            // aapt リソース値: 2131231030
            public const int childRegisterGenderUnknownRadioButton = 2131231030;
            
            // aapt リソース値: 2131231031
            public const int childRegisterIconColorRadioGroup = 2131231031;
            
            // aapt リソース値: 2131231032
            public const int childRegisterIconImageRadioGroup = 2131231032;
            
            // aapt リソース値: 2131231033
            public const int childRegisterImage01RadioRedButton = 2131231033;
            
            // aapt リソース値: 2131231034
            public const int childRegisterImage02RadioRedButton = 2131231034;
            
            // aapt リソース値: 2131231035
            public const int childRegisterImage03RadioRedButton = 2131231035;
            
            // aapt リソース値: 2131231036
            public const int childRegisterImage04RadioRedButton = 2131231036;
            
            // aapt リソース値: 2131231037
            public const int childRegisterImage05RadioRedButton = 2131231037;
            
            // aapt リソース値: 2131231038
            public const int childRegisterInputViewBirthdayTextView = 2131231038;
            
            // aapt リソース値: 2131230735
            public const int ChildRegisterLorrimexLinearLayout = 2131230735;
            
            // aapt リソース値: 2131231039
            public const int childRegisterNameEditText = 2131231039;
            
            // aapt リソース値: 2131231040
            public const int childRegisterScrollView = 2131231040;
            
            // aapt リソース値: 2131230736
            public const int ChildRegisterSexRadioBackViewIsFemaleSelected = 2131230736;
            
            // aapt リソース値: 2131230737
            public const int ChildRegisterSexRadioBackViewIsMaleSelected = 2131230737;
            
            // aapt リソース値: 2131230738
            public const int ChildRegisterSexRadioBackViewIsUnknownSelected = 2131230738;
            
            // aapt リソース値: 2131231041
            public const int childRegisterSexRadioGroup = 2131231041;
            
            // aapt リソース値: 2131231042
            public const int childRegister_linearLayout = 2131231042;
            
            // aapt リソース値: 2131231043
            public const int child_linearLayout = 2131231043;
            
            // aapt リソース値: 2131231044
            public const int chronometer = 2131231044;
            
            // aapt リソース値: 2131231045
            public const int clip_horizontal = 2131231045;
            
            // aapt リソース値: 2131231046
            public const int clip_vertical = 2131231046;
            
            // aapt リソース値: 2131231047
            public const int close = 2131231047;
            
            // aapt リソース値: 2131230739
            public const int CloseDialog = 2131230739;
            
            // aapt リソース値: 2131230740
            public const int CloseDialogImg = 2131230740;
            
            // aapt リソース値: 2131230741
            public const int CloseGuestDialog = 2131230741;
            
            // aapt リソース値: 2131230742
            public const int CloseLinearLayout = 2131230742;
            
            // aapt リソース値: 2131230743
            public const int ClosePopup = 2131230743;
            
            // aapt リソース値: 2131230744
            public const int CloseUsefulInfoDetailDialog = 2131230744;
            
            // aapt リソース値: 2131231048
            public const int collapseActionView = 2131231048;
            
            // aapt リソース値: 2131230745
            public const int CommonWebViewDivider = 2131230745;
            
            // aapt リソース値: 2131230746
            public const int CommonWebView_WebView = 2131230746;
            
            // aapt リソース値: 2131231049
            public const int com_facebook_body_frame = 2131231049;
            
            // aapt リソース値: 2131231050
            public const int com_facebook_button_xout = 2131231050;
            
            // aapt リソース値: 2131231051
            public const int com_facebook_device_auth_instructions = 2131231051;
            
            // aapt リソース値: 2131231052
            public const int com_facebook_fragment_container = 2131231052;
            
            // aapt リソース値: 2131231053
            public const int com_facebook_login_fragment_progress_bar = 2131231053;
            
            // aapt リソース値: 2131231054
            public const int com_facebook_smart_instructions_0 = 2131231054;
            
            // aapt リソース値: 2131231055
            public const int com_facebook_smart_instructions_or = 2131231055;
            
            // aapt リソース値: 2131231056
            public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2131231056;
            
            // aapt リソース値: 2131231057
            public const int com_facebook_tooltip_bubble_view_text_body = 2131231057;
            
            // aapt リソース値: 2131231058
            public const int com_facebook_tooltip_bubble_view_top_pointer = 2131231058;
            
            // aapt リソース値: 2131231059
            public const int confirmation_code = 2131231059;
            
            // aapt リソース値: 2131231060
            public const int container = 2131231060;
            
            // aapt リソース値: 2131231061
            public const int contentPanel = 2131231061;
            
            // aapt リソース値: 2131230747
            public const int CooperationDialogContent = 2131230747;
            
            // aapt リソース値: 2131230748
            public const int CooperationDialogTitle = 2131230748;
            
            // aapt リソース値: 2131231062
            public const int coordinator = 2131231062;
            
            // aapt リソース値: 2131230728
            public const int CTRL = 2131230728;
            
            // aapt リソース値: 2131231063
            public const int custom = 2131231063;
            
            // aapt リソース値: 2131231064
            public const int customPanel = 2131231064;
            
            // aapt リソース値: 2131231065
            public const int dailyScheduleListView = 2131231065;
            
            // aapt リソース値: 2131231066
            public const int dark = 2131231066;
            
            // aapt リソース値: 2131231067
            public const int decor_content_parent = 2131231067;
            
            // aapt リソース値: 2131231068
            public const int default_activity_button = 2131231068;
            
            // aapt リソース値: 2131230749
            public const int DeleteCooperation = 2131230749;
            
            // aapt リソース値: 2131231069
            public const int design_bottom_sheet = 2131231069;
            
            // aapt リソース値: 2131231070
            public const int design_menu_item_action_area = 2131231070;
            
            // aapt リソース値: 2131231071
            public const int design_menu_item_action_area_stub = 2131231071;
            
            // aapt リソース値: 2131231072
            public const int design_menu_item_text = 2131231072;
            
            // aapt リソース値: 2131231073
            public const int design_navigation_view = 2131231073;
            
            // aapt リソース値: 2131231074
            public const int detailScheduleViewPager = 2131231074;
            
            // aapt リソース値: 2131231075
            public const int dialogCancel = 2131231075;
            
            // aapt リソース値: 2131231076
            public const int dialogMessageField = 2131231076;
            
            // aapt リソース値: 2131230750
            public const int DialogTitleTextView = 2131230750;
            
            // aapt リソース値: 2131231077
            public const int dialog_view = 2131231077;
            
            // aapt リソース値: 2131231078
            public const int disableHome = 2131231078;
            
            // aapt リソース値: 2131231079
            public const int display_always = 2131231079;
            
            // aapt リソース値: 2131231080
            public const int edit_query = 2131231080;
            
            // aapt リソース値: 2131231081
            public const int end = 2131231081;
            
            // aapt リソース値: 2131231082
            public const int end_padder = 2131231082;
            
            // aapt リソース値: 2131231083
            public const int enterAlways = 2131231083;
            
            // aapt リソース値: 2131231084
            public const int enterAlwaysCollapsed = 2131231084;
            
            // aapt リソース値: 2131230751
            public const int EventNotificationSwitch = 2131230751;
            
            // aapt リソース値: 2131231085
            public const int exitUntilCollapsed = 2131231085;
            
            // aapt リソース値: 2131231087
            public const int expanded_menu = 2131231087;
            
            // aapt リソース値: 2131231086
            public const int expand_activities_button = 2131231086;
            
            // aapt リソース値: 2131230752
            public const int ExtraItemImageView = 2131230752;
            
            // aapt リソース値: 2131231088
            public const int facebook_login_button = 2131231088;
            
            // aapt リソース値: 2131230754
            public const int FetusAgeArea = 2131230754;
            
            // aapt リソース値: 2131230755
            public const int FetusRegisterButton = 2131230755;
            
            // aapt リソース値: 2131230756
            public const int FifthButton = 2131230756;
            
            // aapt リソース値: 2131230757
            public const int FifthButtonImg = 2131230757;
            
            // aapt リソース値: 2131230758
            public const int FifthButtonText = 2131230758;
            
            // aapt リソース値: 2131231089
            public const int fill = 2131231089;
            
            // aapt リソース値: 2131231090
            public const int fill_horizontal = 2131231090;
            
            // aapt リソース値: 2131231091
            public const int fill_vertical = 2131231091;
            
            // aapt リソース値: 2131230759
            public const int FirstButton = 2131230759;
            
            // aapt リソース値: 2131230760
            public const int FirstButtonImg = 2131230760;
            
            // aapt リソース値: 2131230761
            public const int FirstButtonText = 2131230761;
            
            // aapt リソース値: 2131231092
            public const int @fixed = 2131231092;
            
            // aapt リソース値: 2131231093
            public const int forever = 2131231093;
            
            // aapt リソース値: 2131230762
            public const int ForthButton = 2131230762;
            
            // aapt リソース値: 2131230763
            public const int ForthButtonImg = 2131230763;
            
            // aapt リソース値: 2131230764
            public const int ForthButtonText = 2131230764;
            
            // aapt リソース値: 2131230753
            public const int FUNCTION = 2131230753;
            
            // aapt リソース値: 2131231094
            public const int gaSwitch = 2131231094;
            
            // aapt リソース値: 2131230765
            public const int GenderLinear = 2131230765;
            
            // aapt リソース値: 2131231095
            public const int ghost_view = 2131231095;
            
            // aapt リソース値: 2131230766
            public const int GotoAccountSetting = 2131230766;
            
            // aapt リソース値: 2131230767
            public const int Header = 2131230767;
            
            // aapt リソース値: 2131231096
            public const int home = 2131231096;
            
            // aapt リソース値: 2131231097
            public const int homeAsUp = 2131231097;
            
            // aapt リソース値: 2131230768
            public const int HomeViewArrowRightImageView = 2131230768;
            
            // aapt リソース値: 2131230769
            public const int HomeViewChildAgeArea = 2131230769;
            
            // aapt リソース値: 2131230770
            public const int HomeViewChildBirthButton = 2131230770;
            
            // aapt リソース値: 2131230771
            public const int HomeViewChildDetailArea = 2131230771;
            
            // aapt リソース値: 2131230772
            public const int HomeViewChildIconArea = 2131230772;
            
            // aapt リソース値: 2131230773
            public const int HomeViewChildIconImageView = 2131230773;
            
            // aapt リソース値: 2131230774
            public const int HomeViewChildListArea = 2131230774;
            
            // aapt リソース値: 2131230775
            public const int HomeViewChildNameAndAgeArea = 2131230775;
            
            // aapt リソース値: 2131230776
            public const int HomeViewChildNameButton = 2131230776;
            
            // aapt リソース値: 2131230777
            public const int HomeViewChildNameTextView = 2131230777;
            
            // aapt リソース値: 2131230778
            public const int HomeViewFakeChildNameButton = 2131230778;
            
            // aapt リソース値: 2131230779
            public const int HomeViewFetusAgeArea = 2131230779;
            
            // aapt リソース値: 2131230780
            public const int HomeViewFetusBirthRegisterButton = 2131230780;
            
            // aapt リソース値: 2131230781
            public const int HomeViewKenshinLinkLinearLayout = 2131230781;
            
            // aapt リソース値: 2131230782
            public const int HomeViewKenshinTextView = 2131230782;
            
            // aapt リソース値: 2131230783
            public const int HomeViewLoggedInArea = 2131230783;
            
            // aapt リソース値: 2131230784
            public const int HomeViewMyPlanImageView = 2131230784;
            
            // aapt リソース値: 2131230785
            public const int HomeViewNoLoginArea = 2131230785;
            
            // aapt リソース値: 2131230786
            public const int HomeViewNoticeButton = 2131230786;
            
            // aapt リソース値: 2131230787
            public const int HomeViewRandomMyPlanText = 2131230787;
            
            // aapt リソース値: 2131230788
            public const int HomeViewRecommendArea = 2131230788;
            
            // aapt リソース値: 2131230789
            public const int HomeViewRecommendView = 2131230789;
            
            // aapt リソース値: 2131230790
            public const int HomeViewRecommendViewIndicator = 2131230790;
            
            // aapt リソース値: 2131230791
            public const int HomeViewRegisterChildArea = 2131230791;
            
            // aapt リソース値: 2131230792
            public const int HomeViewRootLayout = 2131230792;
            
            // aapt リソース値: 2131230793
            public const int HomeViewTotalDaysArea = 2131230793;
            
            // aapt リソース値: 2131230794
            public const int HomeViewUsefulInfoArea = 2131230794;
            
            // aapt リソース値: 2131230795
            public const int HomeViewUsefulInfoDetailButton = 2131230795;
            
            // aapt リソース値: 2131230798
            public const int HomeViewUsefulInformationNewFit = 2131230798;
            
            // aapt リソース値: 2131230799
            public const int HomeViewUsefulInformationNewOver = 2131230799;
            
            // aapt リソース値: 2131230800
            public const int HomeViewUsefulInformationTitleFit = 2131230800;
            
            // aapt リソース値: 2131230801
            public const int HomeViewUsefulInformationTitleOver = 2131230801;
            
            // aapt リソース値: 2131230796
            public const int HomeViewUsefulInfoTextViewFit = 2131230796;
            
            // aapt リソース値: 2131230797
            public const int HomeViewUsefulInfoTextViewOver = 2131230797;
            
            // aapt リソース値: 2131230802
            public const int HomeWebViewChildBar = 2131230802;
            
            // aapt リソース値: 2131230803
            public const int HomeWebViewRootLayout = 2131230803;
            
            // aapt リソース値: 2131231098
            public const int hospitalAddress = 2131231098;
            
            // aapt リソース値: 2131231099
            public const int hospitalInfo = 2131231099;
            
            // aapt リソース値: 2131231100
            public const int hospitalName = 2131231100;
            
            // aapt リソース値: 2131231101
            public const int hospitalOffDay = 2131231101;
            
            // aapt リソース値: 2131231102
            public const int hospitalTel = 2131231102;
            
            // aapt リソース値: 2131230808
            public const int Icon = 2131230808;
            
            // aapt リソース値: 2131231103
            public const int icon = 2131231103;
            
            // aapt リソース値: 2131231104
            public const int icon_group = 2131231104;
            
            // aapt リソース値: 2131231105
            public const int icon_only = 2131231105;
            
            // aapt リソース値: 2131231106
            public const int ifRoom = 2131231106;
            
            // aapt リソース値: 2131230804
            public const int IDLinkAccountLinearLayout = 2131230804;
            
            // aapt リソース値: 2131230805
            public const int IDLinkOpen = 2131230805;
            
            // aapt リソース値: 2131230806
            public const int IDLinkOpenImg = 2131230806;
            
            // aapt リソース値: 2131230807
            public const int IDLinkOpenText = 2131230807;
            
            // aapt リソース値: 2131231107
            public const int image = 2131231107;
            
            // aapt リソース値: 2131231108
            public const int image_checkbox_selected = 2131231108;
            
            // aapt リソース値: 2131231109
            public const int info = 2131231109;
            
            // aapt リソース値: 2131231110
            public const int inline = 2131231110;
            
            // aapt リソース値: 2131230809
            public const int IsDeleteLinearLayout = 2131230809;
            
            // aapt リソース値: 2131230810
            public const int IsExpand = 2131230810;
            
            // aapt リソース値: 2131231111
            public const int italic = 2131231111;
            
            // aapt リソース値: 2131231112
            public const int itemDividerRow = 2131231112;
            
            // aapt リソース値: 2131231113
            public const int item_noticeContent = 2131231113;
            
            // aapt リソース値: 2131231114
            public const int item_noticeTitle = 2131231114;
            
            // aapt リソース値: 2131231115
            public const int item_touch_helper_previous_elevation = 2131231115;
            
            // aapt リソース値: 2131231116
            public const int keyboardToolViewFinish = 2131231116;
            
            // aapt リソース値: 2131231117
            public const int keyboardToolViewFoucsDown = 2131231117;
            
            // aapt リソース値: 2131231118
            public const int keyboardToolViewFoucsUp = 2131231118;
            
            // aapt リソース値: 2131231119
            public const int keyboard_top_view_tip_container = 2131231119;
            
            // aapt リソース値: 2131231120
            public const int large = 2131231120;
            
            // aapt リソース値: 2131231121
            public const int largeLabel = 2131231121;
            
            // aapt リソース値: 2131231122
            public const int left = 2131231122;
            
            // aapt リソース値: 2131231123
            public const int legendButton = 2131231123;
            
            // aapt リソース値: 2131230811
            public const int LGLogo = 2131230811;
            
            // aapt リソース値: 2131230812
            public const int LGLogoArea = 2131230812;
            
            // aapt リソース値: 2131230813
            public const int LGLogoByPriverelLogo = 2131230813;
            
            // aapt リソース値: 2131230814
            public const int LGTitle = 2131230814;
            
            // aapt リソース値: 2131230815
            public const int LGTitleArea = 2131230815;
            
            // aapt リソース値: 2131230816
            public const int LGTitleByPriverelLogo = 2131230816;
            
            // aapt リソース値: 2131231124
            public const int light = 2131231124;
            
            // aapt リソース値: 2131231125
            public const int line1 = 2131231125;
            
            // aapt リソース値: 2131231126
            public const int line3 = 2131231126;
            
            // aapt リソース値: 2131231127
            public const int listMode = 2131231127;
            
            // aapt リソース値: 2131231129
            public const int listview_genre_select = 2131231129;
            
            // aapt リソース値: 2131231128
            public const int list_item = 2131231128;
            
            // aapt リソース値: 2131230817
            public const int LoadingBarImageView = 2131230817;
            
            // aapt リソース値: 2131230818
            public const int LoadingBarLayout = 2131230818;
            
            // aapt リソース値: 2131230819
            public const int LoginConfirmViewButtonLinearLayout = 2131230819;
            
            // aapt リソース値: 2131230820
            public const int LoginConfirmViewDividerView = 2131230820;
            
            // aapt リソース値: 2131230821
            public const int LoginConfirmViewForeignAndFAQLinearLayout = 2131230821;
            
            // aapt リソース値: 2131230822
            public const int LoginConfirmViewOpenMultiLanguageTextView = 2131230822;
            
            // aapt リソース値: 2131230823
            public const int LoginConfirmViewOpenNotLoginHomeTextView = 2131230823;
            
            // aapt リソース値: 2131230824
            public const int LoginConfirmViewOpenOtherAccountLinkTextView = 2131230824;
            
            // aapt リソース値: 2131230825
            public const int LoginFAQTextView = 2131230825;
            
            // aapt リソース値: 2131230826
            public const int LoginInAccount = 2131230826;
            
            // aapt リソース値: 2131230827
            public const int LoginInAccountImg = 2131230827;
            
            // aapt リソース値: 2131230828
            public const int LoginInAccountLinearLayout = 2131230828;
            
            // aapt リソース値: 2131230829
            public const int LoginInAccountText = 2131230829;
            
            // aapt リソース値: 2131231130
            public const int loginNewAccountViewFacebookLoginLinearLayout = 2131231130;
            
            // aapt リソース値: 2131231131
            public const int loginNewAccountViewGmailLoginButton = 2131231131;
            
            // aapt リソース値: 2131231132
            public const int loginNewAccountViewLGLoginButton = 2131231132;
            
            // aapt リソース値: 2131231133
            public const int loginNewAccountViewLnLnIDLoginButton = 2131231133;
            
            // aapt リソース値: 2131231134
            public const int loginNewAccountViewMailAddrLoginButton = 2131231134;
            
            // aapt リソース値: 2131231135
            public const int loginNewAccountViewMicrosoftLoginButton = 2131231135;
            
            // aapt リソース値: 2131231136
            public const int loginNewAccountViewTwitterLoginLinearLayout = 2131231136;
            
            // aapt リソース値: 2131231137
            public const int loginNewAccountViewUidLoginButton = 2131231137;
            
            // aapt リソース値: 2131230830
            public const int LoginProfileDialogButton = 2131230830;
            
            // aapt リソース値: 2131230831
            public const int LoginProfileDialogTextView = 2131230831;
            
            // aapt リソース値: 2131230832
            public const int LoginProfileGenreButton = 2131230832;
            
            // aapt リソース値: 2131231138
            public const int loginProfileGenreHeadText = 2131231138;
            
            // aapt リソース値: 2131230833
            public const int LoginProfileInputViewAreaInfoTextView = 2131230833;
            
            // aapt リソース値: 2131230834
            public const int LoginProfileInputViewAreaSpinner = 2131230834;
            
            // aapt リソース値: 2131230835
            public const int LoginProfileInputViewBackButton = 2131230835;
            
            // aapt リソース値: 2131230836
            public const int LoginProfileInputViewBirthdayTextView = 2131230836;
            
            // aapt リソース値: 2131230837
            public const int LoginProfileInputViewConfirmButton = 2131230837;
            
            // aapt リソース値: 2131230838
            public const int LoginProfileInputViewFemaleRadioButton = 2131230838;
            
            // aapt リソース値: 2131230839
            public const int LoginProfileInputViewGenderDescriptionTextView = 2131230839;
            
            // aapt リソース値: 2131230840
            public const int LoginProfileInputViewMailAddressEditText = 2131230840;
            
            // aapt リソース値: 2131230841
            public const int LoginProfileInputViewMaleRadioButton = 2131230841;
            
            // aapt リソース値: 2131230842
            public const int LoginProfileInputViewNeutralRadioButton = 2131230842;
            
            // aapt リソース値: 2131230843
            public const int LoginProfileInputViewNickNameEditText = 2131230843;
            
            // aapt リソース値: 2131230844
            public const int LoginProfileInputViewPostcodeEditText = 2131230844;
            
            // aapt リソース値: 2131230845
            public const int LoginProfileInputViewScrollView = 2131230845;
            
            // aapt リソース値: 2131230846
            public const int LoginProfileInputViewSearchButton = 2131230846;
            
            // aapt リソース値: 2131230847
            public const int LoginProfileInputViewSexRadioBackViewIsFemaleSelected = 2131230847;
            
            // aapt リソース値: 2131230848
            public const int LoginProfileInputViewSexRadioBackViewIsManSelected = 2131230848;
            
            // aapt リソース値: 2131230849
            public const int LoginProfileInputViewSexRadioBackViewIsNeturalSelected = 2131230849;
            
            // aapt リソース値: 2131230850
            public const int LoginProfileInputViewSexRadioGroup = 2131230850;
            
            // aapt リソース値: 2131230851
            public const int LoginProfileInputViewZipCodeSampleTextView = 2131230851;
            
            // aapt リソース値: 2131230853
            public const int MailButton = 2131230853;
            
            // aapt リソース値: 2131230854
            public const int MainMenu = 2131230854;
            
            // aapt リソース値: 2131230855
            public const int MainViewCityNewsCountTextView = 2131230855;
            
            // aapt リソース値: 2131230856
            public const int MainViewFragmentContainer = 2131230856;
            
            // aapt リソース値: 2131230857
            public const int MainViewLinearLayout = 2131230857;
            
            // aapt リソース値: 2131230858
            public const int MainViewLoginGuideArea = 2131230858;
            
            // aapt リソース値: 2131230859
            public const int MainViewLogo = 2131230859;
            
            // aapt リソース値: 2131230860
            public const int MainViewTabBar = 2131230860;
            
            // aapt リソース値: 2131230861
            public const int MainViewTabDivider = 2131230861;
            
            // aapt リソース値: 2131230862
            public const int MainViewTitle = 2131230862;
            
            // aapt リソース値: 2131230863
            public const int MainViewToolbar = 2131230863;
            
            // aapt リソース値: 2131230864
            public const int MainWebView = 2131230864;
            
            // aapt リソース値: 2131231139
            public const int masked = 2131231139;
            
            // aapt リソース値: 2131231140
            public const int maternityArrowPic = 2131231140;
            
            // aapt リソース値: 2131231141
            public const int maternityCheckButton = 2131231141;
            
            // aapt リソース値: 2131231142
            public const int media_actions = 2131231142;
            
            // aapt リソース値: 2131230865
            public const int MenuBtnClose = 2131230865;
            
            // aapt リソース値: 2131231143
            public const int menuScheduleImg = 2131231143;
            
            // aapt リソース値: 2131231144
            public const int menuScheduleTxt = 2131231144;
            
            // aapt リソース値: 2131230866
            public const int MenuViewArrow = 2131230866;
            
            // aapt リソース値: 2131230867
            public const int MenuViewBackgroundView = 2131230867;
            
            // aapt リソース値: 2131230868
            public const int MenuViewCloseButton = 2131230868;
            
            // aapt リソース値: 2131230869
            public const int MenuViewListView = 2131230869;
            
            // aapt リソース値: 2131230870
            public const int MenuViewListViewLinearLayout = 2131230870;
            
            // aapt リソース値: 2131230871
            public const int MenuViewLogoImage = 2131230871;
            
            // aapt リソース値: 2131230872
            public const int MenuViewMenuContentLeftImageView = 2131230872;
            
            // aapt リソース値: 2131230873
            public const int MenuViewMenuContentTextView = 2131230873;
            
            // aapt リソース値: 2131230874
            public const int MenuViewOpenLORRIRIACompanyLink = 2131230874;
            
            // aapt リソース値: 2131230875
            public const int MenuViewRelativeLayout = 2131230875;
            
            // aapt リソース値: 2131230876
            public const int MenuViewSectionTextView = 2131230876;
            
            // aapt リソース値: 2131231145
            public const int message = 2131231145;
            
            // aapt リソース値: 2131230852
            public const int META = 2131230852;
            
            // aapt リソース値: 2131231146
            public const int middle = 2131231146;
            
            // aapt リソース値: 2131231147
            public const int mini = 2131231147;
            
            // aapt リソース値: 2131231148
            public const int multiply = 2131231148;
            
            // aapt リソース値: 2131230877
            public const int MvvmCrossTagId = 2131230877;
            
            // aapt リソース値: 2131230878
            public const int MvxBindingTagUnique = 2131230878;
            
            // aapt リソース値: 2131230879
            public const int Name = 2131230879;
            
            // aapt リソース値: 2131230880
            public const int NameAndNewLayout = 2131230880;
            
            // aapt リソース値: 2131230881
            public const int NameFlag = 2131230881;
            
            // aapt リソース値: 2131231149
            public const int navigation_header_container = 2131231149;
            
            // aapt リソース値: 2131231150
            public const int never = 2131231150;
            
            // aapt リソース値: 2131231151
            public const int never_display = 2131231151;
            
            // aapt リソース値: 2131231152
            public const int newSettingMenuListView = 2131231152;
            
            // aapt リソース値: 2131231153
            public const int none = 2131231153;
            
            // aapt リソース値: 2131231154
            public const int normal = 2131231154;
            
            // aapt リソース値: 2131230882
            public const int NothingButton = 2131230882;
            
            // aapt リソース値: 2131230883
            public const int NoticeDividerView = 2131230883;
            
            // aapt リソース値: 2131230884
            public const int NoticeListView = 2131230884;
            
            // aapt リソース値: 2131230885
            public const int NoticeViewArrow = 2131230885;
            
            // aapt リソース値: 2131230886
            public const int NoticeViewItemDate = 2131230886;
            
            // aapt リソース値: 2131230887
            public const int NoticeViewItemDateTxt = 2131230887;
            
            // aapt リソース値: 2131230888
            public const int NoticeViewItemMessage = 2131230888;
            
            // aapt リソース値: 2131230889
            public const int NoticeView_ItemTxt = 2131230889;
            
            // aapt リソース値: 2131230890
            public const int NoticeView_TitleImage = 2131230890;
            
            // aapt リソース値: 2131231155
            public const int notificationSwitch = 2131231155;
            
            // aapt リソース値: 2131231156
            public const int notification_background = 2131231156;
            
            // aapt リソース値: 2131231157
            public const int notification_main_column = 2131231157;
            
            // aapt リソース値: 2131231158
            public const int notification_main_column_container = 2131231158;
            
            // aapt リソース値: 2131231159
            public const int open = 2131231159;
            
            // aapt リソース値: 2131230891
            public const int OpenBabyRegisterView = 2131230891;
            
            // aapt リソース値: 2131230892
            public const int OpenChildRegister = 2131230892;
            
            // aapt リソース値: 2131230893
            public const int OpenChildRegisterView = 2131230893;
            
            // aapt リソース値: 2131230894
            public const int OpenGestationMethodViewCommand = 2131230894;
            
            // aapt リソース値: 2131230895
            public const int OpenGuestBackupView = 2131230895;
            
            // aapt リソース値: 2131230896
            public const int OpenIDView = 2131230896;
            
            // aapt リソース値: 2131230897
            public const int OpenLoginHasAccount = 2131230897;
            
            // aapt リソース値: 2131230898
            public const int OpenLoginNewAccount = 2131230898;
            
            // aapt リソース値: 2131230899
            public const int OpenMultiLanguage = 2131230899;
            
            // aapt リソース値: 2131230900
            public const int OpenParentingMethodViewCommand = 2131230900;
            
            // aapt リソース値: 2131231160
            public const int open_graph = 2131231160;
            
            // aapt リソース値: 2131231161
            public const int page = 2131231161;
            
            // aapt リソース値: 2131231162
            public const int parallax = 2131231162;
            
            // aapt リソース値: 2131231163
            public const int parentPanel = 2131231163;
            
            // aapt リソース値: 2131231164
            public const int parent_matrix = 2131231164;
            
            // aapt リソース値: 2131230901
            public const int PersonalInfoTextView = 2131230901;
            
            // aapt リソース値: 2131231165
            public const int pin = 2131231165;
            
            // aapt リソース値: 2131230902
            public const int PopupViewRecordView = 2131230902;
            
            // aapt リソース値: 2131231166
            public const int pregnancyNotificationSwitch = 2131231166;
            
            // aapt リソース値: 2131231170
            public const int progressbar = 2131231170;
            
            // aapt リソース値: 2131231171
            public const int progressmessage = 2131231171;
            
            // aapt リソース値: 2131231167
            public const int progress_bar = 2131231167;
            
            // aapt リソース値: 2131231168
            public const int progress_circular = 2131231168;
            
            // aapt リソース値: 2131231169
            public const int progress_horizontal = 2131231169;
            
            // aapt リソース値: 2131230903
            public const int PushTime = 2131230903;
            
            // aapt リソース値: 2131231172
            public const int radio = 2131231172;
            
            // aapt リソース値: 2131230904
            public const int RadioButtonCityInformationsButton = 2131230904;
            
            // aapt リソース値: 2131230905
            public const int RadioButtonDiaryButton = 2131230905;
            
            // aapt リソース値: 2131230906
            public const int RadioButtonHomeButton = 2131230906;
            
            // aapt リソース値: 2131230907
            public const int ReadFlag = 2131230907;
            
            // aapt リソース値: 2131230908
            public const int RecommendAreaLeftButton = 2131230908;
            
            // aapt リソース値: 2131230909
            public const int RecommendAreaRightButton = 2131230909;
            
            // aapt リソース値: 2131230910
            public const int RecommendIcon = 2131230910;
            
            // aapt リソース値: 2131230911
            public const int RecommendTitle = 2131230911;
            
            // aapt リソース値: 2131230912
            public const int RecordContentIcon = 2131230912;
            
            // aapt リソース値: 2131230913
            public const int RecordContentTitle = 2131230913;
            
            // aapt リソース値: 2131230914
            public const int RecordGridView = 2131230914;
            
            // aapt リソース値: 2131230915
            public const int ReviewBody = 2131230915;
            
            // aapt リソース値: 2131230916
            public const int ReviewImage = 2131230916;
            
            // aapt リソース値: 2131230917
            public const int ReviewTitle = 2131230917;
            
            // aapt リソース値: 2131231173
            public const int right = 2131231173;
            
            // aapt リソース値: 2131231174
            public const int right_icon = 2131231174;
            
            // aapt リソース値: 2131231175
            public const int right_side = 2131231175;
            
            // aapt リソース値: 2131230918
            public const int RregulationTextView = 2131230918;
            
            // aapt リソース値: 2131231176
            public const int save_image_matrix = 2131231176;
            
            // aapt リソース値: 2131231177
            public const int save_non_transition_alpha = 2131231177;
            
            // aapt リソース値: 2131231178
            public const int save_scale_type = 2131231178;
            
            // aapt リソース値: 2131231179
            public const int scheduleArrow = 2131231179;
            
            // aapt リソース値: 2131231180
            public const int scheduleChildName = 2131231180;
            
            // aapt リソース値: 2131231181
            public const int scheduleDetailButton = 2131231181;
            
            // aapt リソース値: 2131231182
            public const int scheduleDetailButtonTxt = 2131231182;
            
            // aapt リソース値: 2131231183
            public const int scheduleDetailItemStatusImg = 2131231183;
            
            // aapt リソース値: 2131231184
            public const int scheduleDetailItemSubTitle = 2131231184;
            
            // aapt リソース値: 2131231185
            public const int scheduleDetailItemVaccineTitle = 2131231185;
            
            // aapt リソース値: 2131231186
            public const int scheduleDetailSectionTxt = 2131231186;
            
            // aapt リソース値: 2131231187
            public const int scheduleDetailSubHeaderImg = 2131231187;
            
            // aapt リソース値: 2131231188
            public const int scheduleDetailSubHeaderTxt = 2131231188;
            
            // aapt リソース値: 2131231189
            public const int scheduleMemoButton = 2131231189;
            
            // aapt リソース値: 2131231190
            public const int scheduleMemoEditor = 2131231190;
            
            // aapt リソース値: 2131231191
            public const int scheduleMemoViewTag = 2131231191;
            
            // aapt リソース値: 2131231192
            public const int scheduleReservation = 2131231192;
            
            // aapt リソース値: 2131230921
            public const int ScheduleTimePicker = 2131230921;
            
            // aapt リソース値: 2131231193
            public const int screen = 2131231193;
            
            // aapt リソース値: 2131231194
            public const int scroll = 2131231194;
            
            // aapt リソース値: 2131231198
            public const int scrollable = 2131231198;
            
            // aapt リソース値: 2131231195
            public const int scrollIndicatorDown = 2131231195;
            
            // aapt リソース値: 2131231196
            public const int scrollIndicatorUp = 2131231196;
            
            // aapt リソース値: 2131231197
            public const int scrollView = 2131231197;
            
            // aapt リソース値: 2131230922
            public const int ScrollviewHeight = 2131230922;
            
            // aapt リソース値: 2131231199
            public const int search_badge = 2131231199;
            
            // aapt リソース値: 2131231200
            public const int search_bar = 2131231200;
            
            // aapt リソース値: 2131231201
            public const int search_button = 2131231201;
            
            // aapt リソース値: 2131231202
            public const int search_close_btn = 2131231202;
            
            // aapt リソース値: 2131231203
            public const int search_edit_frame = 2131231203;
            
            // aapt リソース値: 2131231204
            public const int search_go_btn = 2131231204;
            
            // aapt リソース値: 2131231205
            public const int search_mag_icon = 2131231205;
            
            // aapt リソース値: 2131231206
            public const int search_plate = 2131231206;
            
            // aapt リソース値: 2131231207
            public const int search_src_text = 2131231207;
            
            // aapt リソース値: 2131231208
            public const int search_voice_btn = 2131231208;
            
            // aapt リソース値: 2131230923
            public const int SecondButton = 2131230923;
            
            // aapt リソース値: 2131230924
            public const int SecondButtonImg = 2131230924;
            
            // aapt リソース値: 2131230925
            public const int SecondButtonText = 2131230925;
            
            // aapt リソース値: 2131230926
            public const int SelectBabyOrChildLinear = 2131230926;
            
            // aapt リソース値: 2131231209
            public const int select_dialog_listview = 2131231209;
            
            // aapt リソース値: 2131230927
            public const int SettingActionbarDivider = 2131230927;
            
            // aapt リソース値: 2131231210
            public const int settingMenuListView = 2131231210;
            
            // aapt リソース値: 2131230928
            public const int SevenButton = 2131230928;
            
            // aapt リソース値: 2131230929
            public const int SevenButtonImg = 2131230929;
            
            // aapt リソース値: 2131230930
            public const int SevenButtonText = 2131230930;
            
            // aapt リソース値: 2131230919
            public const int SHIFT = 2131230919;
            
            // aapt リソース値: 2131231211
            public const int shortcut = 2131231211;
            
            // aapt リソース値: 2131231212
            public const int showCustom = 2131231212;
            
            // aapt リソース値: 2131231213
            public const int showHome = 2131231213;
            
            // aapt リソース値: 2131231214
            public const int showTitle = 2131231214;
            
            // aapt リソース値: 2131230931
            public const int SixthButton = 2131230931;
            
            // aapt リソース値: 2131230932
            public const int SixthButtonImg = 2131230932;
            
            // aapt リソース値: 2131230933
            public const int SixthButtonText = 2131230933;
            
            // aapt リソース値: 2131230934
            public const int SkipPage = 2131230934;
            
            // aapt リソース値: 2131231215
            public const int small = 2131231215;
            
            // aapt リソース値: 2131231216
            public const int smallLabel = 2131231216;
            
            // aapt リソース値: 2131231217
            public const int snackbar_action = 2131231217;
            
            // aapt リソース値: 2131231218
            public const int snackbar_text = 2131231218;
            
            // aapt リソース値: 2131231219
            public const int snap = 2131231219;
            
            // aapt リソース値: 2131231220
            public const int spacer = 2131231220;
            
            // aapt リソース値: 2131231221
            public const int splash_image = 2131231221;
            
            // aapt リソース値: 2131231222
            public const int split_action_bar = 2131231222;
            
            // aapt リソース値: 2131231223
            public const int src_atop = 2131231223;
            
            // aapt リソース値: 2131231224
            public const int src_in = 2131231224;
            
            // aapt リソース値: 2131231225
            public const int src_over = 2131231225;
            
            // aapt リソース値: 2131231226
            public const int standard = 2131231226;
            
            // aapt リソース値: 2131231227
            public const int start = 2131231227;
            
            // aapt リソース値: 2131231228
            public const int status_bar_latest_event_content = 2131231228;
            
            // aapt リソース値: 2131231229
            public const int submenuarrow = 2131231229;
            
            // aapt リソース値: 2131231230
            public const int submit_area = 2131231230;
            
            // aapt リソース値: 2131230935
            public const int SupportButon = 2131230935;
            
            // aapt リソース値: 2131230936
            public const int SupportScrollView = 2131230936;
            
            // aapt リソース値: 2131230920
            public const int SYM = 2131230920;
            
            // aapt リソース値: 2131231231
            public const int tabMode = 2131231231;
            
            // aapt リソース値: 2131231232
            public const int tag_transition_group = 2131231232;
            
            // aapt リソース値: 2131231233
            public const int text = 2131231233;
            
            // aapt リソース値: 2131231234
            public const int text2 = 2131231234;
            
            // aapt リソース値: 2131231240
            public const int textinput_counter = 2131231240;
            
            // aapt リソース値: 2131231241
            public const int textinput_error = 2131231241;
            
            // aapt リソース値: 2131231235
            public const int textSpacerNoButtons = 2131231235;
            
            // aapt リソース値: 2131231236
            public const int textSpacerNoTitle = 2131231236;
            
            // aapt リソース値: 2131231237
            public const int textView1 = 2131231237;
            
            // aapt リソース値: 2131231238
            public const int text_genre_title = 2131231238;
            
            // aapt リソース値: 2131231239
            public const int text_input_password_toggle = 2131231239;
            
            // aapt リソース値: 2131230937
            public const int ThirdButton = 2131230937;
            
            // aapt リソース値: 2131230938
            public const int ThirdButtonImg = 2131230938;
            
            // aapt リソース値: 2131230939
            public const int ThirdButtonText = 2131230939;
            
            // aapt リソース値: 2131230940
            public const int ThreeDaysBeforeNotificationCheckBox = 2131230940;
            
            // aapt リソース値: 2131231242
            public const int time = 2131231242;
            
            // aapt リソース値: 2131231243
            public const int title = 2131231243;
            
            // aapt リソース値: 2131231244
            public const int titleDividerNoCustom = 2131231244;
            
            // aapt リソース値: 2131231245
            public const int title_template = 2131231245;
            
            // aapt リソース値: 2131230941
            public const int TodayNotificationCheckBox = 2131230941;
            
            // aapt リソース値: 2131231246
            public const int top = 2131231246;
            
            // aapt リソース値: 2131231247
            public const int topPanel = 2131231247;
            
            // aapt リソース値: 2131231248
            public const int touch_outside = 2131231248;
            
            // aapt リソース値: 2131231249
            public const int transition_current_scene = 2131231249;
            
            // aapt リソース値: 2131231250
            public const int transition_layout_save = 2131231250;
            
            // aapt リソース値: 2131231251
            public const int transition_position = 2131231251;
            
            // aapt リソース値: 2131231252
            public const int transition_scene_layoutid_cache = 2131231252;
            
            // aapt リソース値: 2131231253
            public const int transition_transform = 2131231253;
            
            // aapt リソース値: 2131230942
            public const int TwitterDialogContent = 2131230942;
            
            // aapt リソース値: 2131230943
            public const int TwitterDialogTitle = 2131230943;
            
            // aapt リソース値: 2131231254
            public const int txtDetailVaccineName = 2131231254;
            
            // aapt リソース値: 2131231255
            public const int txtGAHeader = 2131231255;
            
            // aapt リソース値: 2131231256
            public const int txtSettingMenuItem = 2131231256;
            
            // aapt リソース値: 2131231257
            public const int txtVersion = 2131231257;
            
            // aapt リソース値: 2131230944
            public const int UncheckErrorMessageTextView = 2131230944;
            
            // aapt リソース値: 2131231258
            public const int uniform = 2131231258;
            
            // aapt リソース値: 2131231259
            public const int unknown = 2131231259;
            
            // aapt リソース値: 2131231260
            public const int up = 2131231260;
            
            // aapt リソース値: 2131230945
            public const int UseFacebookLogin = 2131230945;
            
            // aapt リソース値: 2131230950
            public const int UsefulInfoDetailDialogImage = 2131230950;
            
            // aapt リソース値: 2131230951
            public const int UsefulInfoDetailDialogText = 2131230951;
            
            // aapt リソース値: 2131230952
            public const int UsefulInfoDetailDialogTitleDown = 2131230952;
            
            // aapt リソース値: 2131230953
            public const int UsefulInfoDetailDialogTitleUp = 2131230953;
            
            // aapt リソース値: 2131230954
            public const int UsefulInfoDialog = 2131230954;
            
            // aapt リソース値: 2131230946
            public const int UseGmailLogin = 2131230946;
            
            // aapt リソース値: 2131230955
            public const int UselnIDLogin = 2131230955;
            
            // aapt リソース値: 2131231261
            public const int useLogo = 2131231261;
            
            // aapt リソース値: 2131230947
            public const int UseMailLogin = 2131230947;
            
            // aapt リソース値: 2131230948
            public const int UseMicrosoftLogin = 2131230948;
            
            // aapt リソース値: 2131230949
            public const int UseUIDLogin = 2131230949;
            
            // aapt リソース値: 2131231262
            public const int vaccineNotificationSwitch = 2131231262;
            
            // aapt リソース値: 2131231263
            public const int vaccineSchedulerLoginButton = 2131231263;
            
            // aapt リソース値: 2131230956
            public const int ViewSectionTextView = 2131230956;
            
            // aapt リソース値: 2131231264
            public const int view_offset_helper = 2131231264;
            
            // aapt リソース値: 2131231265
            public const int visible = 2131231265;
            
            // aapt リソース値: 2131230957
            public const int ZenleroButton = 2131230957;
            
            // aapt リソース値: 2131231266
            public const int webview = 2131231266;
            
            // aapt リソース値: 2131230958
            public const int WebView_CloseButton = 2131230958;
            
            // aapt リソース値: 2131231267
            public const int wide = 2131231267;
            
            // aapt リソース値: 2131231268
            public const int withText = 2131231268;
            
            // aapt リソース値: 2131231269
            public const int wrap_content = 2131231269;
            
            // aapt リソース値: 2131230959
            public const int YesterdayNotificationCheckBox = 2131230959;
            
            // aapt リソース値: 2131231270
            public const int SolneraTabBarLinear = 2131231270;
            
            // aapt リソース値: 2131231271
            public const int babyRegisterAffirmContentsViewChildIconImage = 2131231271;
            
            // aapt リソース値: 2131231272
            public const int babyRegisterColorRadioBlueButton = 2131231272;
            
            // aapt リソース値: 2131231273
            public const int babyRegisterColorRadioGreenButton = 2131231273;
            
            // aapt リソース値: 2131231274
            public const int babyRegisterColorRadioRedButton = 2131231274;
            
            // aapt リソース値: 2131231275
            public const int babyRegisterColorRadioYellowButton = 2131231275;
            
            // aapt リソース値: 2131231276
            public const int babyRegisterIconColorRadioGroup = 2131231276;
            
            // aapt リソース値: 2131231277
            public const int babyRegister_linearLayout = 2131231277;
            
            // aapt リソース値: 2131231278
            public const int baby_linearLayout = 2131231278;
            
            // aapt リソース値: 2131231279
            public const int mainViewDivider = 2131231279;
            
            // aapt リソース値: 2131231280
            public const int qrCancelBtn = 2131231280;
            
            // aapt リソース値: 2131231281
            public const int qrDescription = 2131231281;
            
            // aapt リソース値: 2131231282
            public const int qrSkipBtn = 2131231282;
            
            // aapt リソース値: 2131231283
            public const int qr_scanner_container = 2131231283;
            
            static Id() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public partial class Integer {
            // aapt リソース値: 2131296256
            public const int abc_config_activityDefaultDur = 2131296256;
            
            // aapt リソース値: 2131296257
            public const int abc_config_activityShortDur = 2131296257;
            
            // aapt リソース値: 2131296258
            public const int app_bar_elevation_anim_duration = 2131296258;
            
            // aapt リソース値: 2131296259
            public const int bottom_sheet_slide_duration = 2131296259;
            
            // aapt リソース値: 2131296260
            public const int cancel_button_image_alpha = 2131296260;
            
            // aapt リソース値: 2131296261
            public const int config_tooltipAnimTime = 2131296261;
            
            // aapt リソース値: 2131296262
            public const int design_snackbar_text_max_lines = 2131296262;
            
            // aapt リソース値: 2131296263
            public const int google_play_services_version = 2131296263;
            
            // aapt リソース値: 2131296264
            public const int hide_password_duration = 2131296264;
            
            // aapt リソース値: 2131296265
            public const int show_password_duration = 2131296265;
            
            // aapt リソース値: 2131296266
            public const int status_bar_notification_info_maxnum = 2131296266;
            
            static Integer() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer() {
            }
        }
    }
}
#pragma warning restore 1591
