#pragma warning disable 1591

namespace ElvoRa.Droid {
	public partial class Resource {
		
		public partial class Layout {
			
			// aapt resource value: 0x7f0a0000
			public const int abc_action_bar_title_item = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int abc_action_bar_up_container = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int abc_action_menu_item_layout = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int abc_action_menu_layout = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int abc_action_mode_bar = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int abc_action_mode_close_item_material = 2131361797;
			
			// aapt resource value: 0x7f0a0006
			public const int abc_activity_chooser_view = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int abc_activity_chooser_view_list_item = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public const int abc_alert_dialog_button_bar_material = 2131361800;
			
			// aapt resource value: 0x7f0a0009
			public const int abc_alert_dialog_material = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public const int abc_alert_dialog_title_material = 2131361802;
			
			// aapt resource value: 0x7f0a000b
			public const int abc_dialog_title_material = 2131361803;
			
			// aapt resource value: 0x7f0a000c
			public const int abc_expanded_menu_layout = 2131361804;
			
			// aapt resource value: 0x7f0a000d
			public const int abc_list_menu_item_checkbox = 2131361805;
			
			// aapt resource value: 0x7f0a000e
			public const int abc_list_menu_item_icon = 2131361806;
			
			// aapt resource value: 0x7f0a000f
			public const int abc_list_menu_item_layout = 2131361807;
			
			// aapt resource value: 0x7f0a0010
			public const int abc_list_menu_item_radio = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int abc_popup_menu_header_item_layout = 2131361809;
			
			// aapt resource value: 0x7f0a0012
			public const int abc_popup_menu_item_layout = 2131361810;
			
			// aapt resource value: 0x7f0a0013
			public const int abc_screen_content_include = 2131361811;
			
			// aapt resource value: 0x7f0a0014
			public const int abc_screen_simple = 2131361812;
			
			// aapt resource value: 0x7f0a0015
			public const int abc_screen_simple_overlay_action_mode = 2131361813;
			
			// aapt resource value: 0x7f0a0016
			public const int abc_screen_toolbar = 2131361814;
			
			// aapt resource value: 0x7f0a0017
			public const int abc_search_dropdown_item_icons_2line = 2131361815;
			
			// aapt resource value: 0x7f0a0018
			public const int abc_search_view = 2131361816;
			
			// aapt resource value: 0x7f0a0019
			public const int abc_select_dialog_material = 2131361817;
			
			// aapt resource value: 0x7f0a001a
			public const int AccountExistDialogView = 2131361818;

			// aapt resource value: 0x7f0a001b
			public const int ActionBarDivider = 2131361819;

			// aapt resource value: 0x7f0a001c
			public const int activity_webview = 2131361820;

			// aapt resource value: 0x7f0a001d
			public const int area_item_spinner = 2131361821;

			// aapt resource value: 0x7f0a001e
			public const int BabyRegisterAffirmContentsView = 2131361822;

			// aapt resource value: 0x7f0a001f
			public const int BabyRegisterContentsView = 2131361823;

			// aapt resource value: 0x7f0a0020
			public const int CalendarLegendView = 2131361824;

			// aapt resource value: 0x7f0a0021
			public const int CalendarView = 2131361825;

			// aapt resource value: 0x7f0a0022
			public const int CalendarWebView = 2131361826;

			// aapt resource value: 0x7f0a0023
			public const int ChildRegisterAffirmContentsView = 2131361827;

			// aapt resource value: 0x7f0a0024
			public const int ChildRegisterContentsView = 2131361828;

			// aapt resource value: 0x7f0a0025
			public const int ChildRegisterFinishContentsView = 2131361829;

			// aapt resource value: 0x7f0a0026
			public const int com_facebook_activity_layout = 2131361830;
			
			// aapt resource value: 0x7f0a0027
			public const int com_facebook_device_auth_dialog_fragment = 2131361831;
			
			// aapt resource value: 0x7f0a0028
			public const int com_facebook_login_fragment = 2131361832;
			
			// aapt resource value: 0x7f0a0029
			public const int com_facebook_smart_device_dialog_fragment = 2131361833;
			
			// aapt resource value: 0x7f0a002a
			public const int com_facebook_tooltip_bubble = 2131361834;

			// aapt resource value: 0x7f0a002b
			public const int CommonChildListView = 2131361835;

			// aapt resource value: 0x7f0a002c
			public const int CommonWebView = 2131361836;

			// aapt resource value: 0x7f0a002d
			public const int CustomOverlayView = 2131361837;

			// aapt resource value: 0x7f0a002e
			public const int DailyScheduleActionBar = 2131361838;

			// aapt resource value: 0x7f0a002f
			public const int DailyScheduleView = 2131361839;

			// aapt resource value: 0x7f0a0030
			public const int DatePicker = 2131361840;

			// aapt resource value: 0x7f0a0031
			public const int DatePickerTitle = 2131361841;

			// aapt resource value: 0x7f0a0032
			public const int DateTimePicker = 2131361842;
			
			// aapt resource value: 0x7f0a0033
			public const int design_bottom_navigation_item = 2131361843;
			
			// aapt resource value: 0x7f0a0034
			public const int design_bottom_sheet_dialog = 2131361844;
			
			// aapt resource value: 0x7f0a0035
			public const int design_layout_snackbar = 2131361845;
			
			// aapt resource value: 0x7f0a0036
			public const int design_layout_snackbar_include = 2131361846;
			
			// aapt resource value: 0x7f0a0037
			public const int design_layout_tab_icon = 2131361847;
			
			// aapt resource value: 0x7f0a0038
			public const int design_layout_tab_text = 2131361848;
			
			// aapt resource value: 0x7f0a0039
			public const int design_menu_item_action_area = 2131361849;
			
			// aapt resource value: 0x7f0a003a
			public const int design_navigation_item = 2131361850;
			
			// aapt resource value: 0x7f0a003b
			public const int design_navigation_item_header = 2131361851;
			
			// aapt resource value: 0x7f0a003c
			public const int design_navigation_item_separator = 2131361852;
			
			// aapt resource value: 0x7f0a003d
			public const int design_navigation_item_subheader = 2131361853;
			
			// aapt resource value: 0x7f0a003e
			public const int design_navigation_menu = 2131361854;
			
			// aapt resource value: 0x7f0a003f
			public const int design_navigation_menu_item = 2131361855;
			
			// aapt resource value: 0x7f0a0040
			public const int design_text_input_password_icon = 2131361856;

			// aapt resource value: 0x7f0a0041
			public const int DialogContent = 2131361857;

			// aapt resource value: 0x7f0a0042
			public const int DialogTitle = 2131361858;

			// aapt resource value: 0x7f0a0043
			public const int GA = 2131361859;

			// aapt resource value: 0x7f0a0044
			public const int GuestAccountDialog = 2131361860;

			// aapt resource value: 0x7f0a0045
			public const int GuestBackupView = 2131361861;

			// aapt resource value: 0x7f0a0046
			public const int HealthCareDisplayView = 2131361862;

			// aapt resource value: 0x7f0a0047
			public const int HealthCareInputView = 2131361863;

			// aapt resource value: 0x7f0a0048
			public const int HealthCareSubView = 2131361864;

			// aapt resource value: 0x7f0a0049
			public const int HomeView = 2131361865;

			// aapt resource value: 0x7f0a004a
			public const int HomeWebView = 2131361866;

			// aapt resource value: 0x7f0a004b
			public const int IDCooperationPopupView = 2131361867;

			// aapt resource value: 0x7f0a004c
			public const int IDLinkSettingView = 2131361868;

			// aapt resource value: 0x7f0a004d
			public const int IDLinkWebView = 2131361869;

			// aapt resource value: 0x7f0a004e
			public const int Item_CategorySpinner = 2131361870;

			// aapt resource value: 0x7f0a004f
			public const int Item_CategorySpinnerDropDown = 2131361871;

			// aapt resource value: 0x7f0a0050
			public const int Item_ChildList = 2131361872;

			// aapt resource value: 0x7f0a0051
			public const int Item_ChildSpinner = 2131361873;

			// aapt resource value: 0x7f0a0052
			public const int Item_ChildSpinnerDropDown = 2131361874;

			// aapt resource value: 0x7f0a0053
			public const int Item_GenreSelectView = 2131361875;

			// aapt resource value: 0x7f0a0054
			public const int Item_LGScheduleChildName = 2131361876;

			// aapt resource value: 0x7f0a0055
			public const int Item_LGScheduleDetailButton = 2131361877;

			// aapt resource value: 0x7f0a0056
			public const int Item_LGScheduleDetailChildDividerView = 2131361878;

			// aapt resource value: 0x7f0a0057
			public const int Item_LGScheduleDetailDividerRow = 2131361879;

			// aapt resource value: 0x7f0a0058
			public const int Item_LGScheduleDetailVaccine = 2131361880;

			// aapt resource value: 0x7f0a0059
			public const int Item_LGScheduleHospital = 2131361881;

			// aapt resource value: 0x7f0a005a
			public const int Item_MenuRow = 2131361882;

			// aapt resource value: 0x7f0a005b
			public const int Item_MenuSchedule = 2131361883;

			// aapt resource value: 0x7f0a005c
			public const int Item_MenuScheduleRow = 2131361884;

			// aapt resource value: 0x7f0a005d
			public const int Item_MenuSection = 2131361885;

			// aapt resource value: 0x7f0a005e
			public const int Item_MenuViewSection_Space = 2131361886;

			// aapt resource value: 0x7f0a005f
			public const int item_MyPlan = 2131361887;

			// aapt resource value: 0x7f0a0060
			public const int Item_NoticeRow = 2131361888;

			// aapt resource value: 0x7f0a0061
			public const int Item_RecommendView = 2131361889;

			// aapt resource value: 0x7f0a0062
			public const int Item_RecommendViewExtra = 2131361890;

			// aapt resource value: 0x7f0a0063
			public const int Item_RecordView = 2131361891;

			// aapt resource value: 0x7f0a0064
			public const int Item_ScheduleDetailDividerRow = 2131361892;

			// aapt resource value: 0x7f0a0065
			public const int Item_ScheduleDetailItem = 2131361893;

			// aapt resource value: 0x7f0a0066
			public const int Item_ScheduleDetailMaternityCheck = 2131361894;

			// aapt resource value: 0x7f0a0067
			public const int Item_ScheduleDetailMemo = 2131361895;

			// aapt resource value: 0x7f0a0068
			public const int Item_ScheduleDetailSection = 2131361896;

			// aapt resource value: 0x7f0a0069
			public const int Item_ScheduleDetailSubHeader = 2131361897;

			// aapt resource value: 0x7f0a006a
			public const int Item_SettingMenuCommon = 2131361898;

			// aapt resource value: 0x7f0a006b
			public const int Item_SettingMenuViewSection_Space = 2131361899;

			// aapt resource value: 0x7f0a006c
			public const int Item_YearSpinner = 2131361900;

			// aapt resource value: 0x7f0a006d
			public const int Item_YearSpinnerDropDown = 2131361901;

			// aapt resource value: 0x7f0a006e
			public const int LGDailyDetailScheduleView = 2131361902;

			// aapt resource value: 0x7f0a006f
			public const int ListDivider = 2131361903;

			// aapt resource value: 0x7f0a0070
			public const int LoadingBar = 2131361904;

			// aapt resource value: 0x7f0a0071
			public const int LoginConfirmView = 2131361905;

			// aapt resource value: 0x7f0a0072
			public const int LoginNewAccountView = 2131361906;

			// aapt resource value: 0x7f0a0073
			public const int LoginProfileConfirmView = 2131361907;

			// aapt resource value: 0x7f0a0074
			public const int LoginProfileDialog = 2131361908;

			// aapt resource value: 0x7f0a0075
			public const int LoginProfileFinishView = 2131361909;

			// aapt resource value: 0x7f0a0076
			public const int LoginProfileGenreSelectView = 2131361910;

			// aapt resource value: 0x7f0a0077
			public const int LoginProfileInputAndroidView = 2131361911;

			// aapt resource value: 0x7f0a0078
			public const int MainView = 2131361912;

			// aapt resource value: 0x7f0a0079
			public const int MainViewDivider = 2131361913;

			// aapt resource value: 0x7f0a007a
			public const int MainViewToolBar = 2131361914;

			// aapt resource value: 0x7f0a007b
			public const int MenuView = 2131361915;

			// aapt resource value: 0x7f0a007c
			public const int MultiLanguageView = 2131361916;

			// aapt resource value: 0x7f0a007d
			public const int NewAccountBabyRegisterView = 2131361917;

			// aapt resource value: 0x7f0a007e
			public const int NewAccountChildRegisterView = 2131361918;

			// aapt resource value: 0x7f0a007f
			public const int NewAccountLoginProfileView = 2131361919;

			// aapt resource value: 0x7f0a0080
			public const int NoticeView = 2131361920;

			// aapt resource value: 0x7f0a0081
			public const int NoticeView_Item = 2131361921;

			// aapt resource value: 0x7f0a0082
			public const int NoticeView_Tag = 2131361922;

			// aapt resource value: 0x7f0a0083
			public const int NoticeWebView = 2131361923;

			// aapt resource value: 0x7f0a0084
			public const int notification_action = 2131361924;
			
			// aapt resource value: 0x7f0a0085
			public const int notification_action_tombstone = 2131361925;
			
			// aapt resource value: 0x7f0a0086
			public const int notification_media_action = 2131361926;
			
			// aapt resource value: 0x7f0a0087
			public const int notification_media_cancel_action = 2131361927;
			
			// aapt resource value: 0x7f0a0088
			public const int notification_template_big_media = 2131361928;
			
			// aapt resource value: 0x7f0a0089
			public const int notification_template_big_media_custom = 2131361929;
			
			// aapt resource value: 0x7f0a008a
			public const int notification_template_big_media_narrow = 2131361930;
			
			// aapt resource value: 0x7f0a008b
			public const int notification_template_big_media_narrow_custom = 2131361931;
			
			// aapt resource value: 0x7f0a008c
			public const int notification_template_custom_big = 2131361932;
			
			// aapt resource value: 0x7f0a008d
			public const int notification_template_icon_group = 2131361933;
			
			// aapt resource value: 0x7f0a008e
			public const int notification_template_lines_media = 2131361934;
			
			// aapt resource value: 0x7f0a008f
			public const int notification_template_media = 2131361935;
			
			// aapt resource value: 0x7f0a0090
			public const int notification_template_media_custom = 2131361936;
			
			// aapt resource value: 0x7f0a0091
			public const int notification_template_part_chronometer = 2131361937;
			
			// aapt resource value: 0x7f0a0092
			public const int notification_template_part_time = 2131361938;

			// aapt resource value: 0x7f0a0093
			public const int ReviewpopupDialog = 2131361939;
			
			// aapt resource value: 0x7f0a0097
			public const int SelectBabyOrChildView = 2131361943;
			
			// aapt resource value: 0x7f0a0094
			public const int select_dialog_item_material = 2131361940;
			
			// aapt resource value: 0x7f0a0095
			public const int select_dialog_multichoice_material = 2131361941;
			
			// aapt resource value: 0x7f0a0096
			public const int select_dialog_singlechoice_material = 2131361942;

			// aapt resource value: 0x7f0a0098
			public const int SettingMenuView = 2131361944;

			// aapt resource value: 0x7f0a0099
			public const int SettingView = 2131361945;

			// aapt resource value: 0x7f0a009a
			public const int SoftKeyboardTopToolView = 2131361946;

			// aapt resource value: 0x7f0a009b
			public const int SplashScreen = 2131361947;
			
			// aapt resource value: 0x7f0a009d
			public const int SupportMenu_EmptyItem = 2131361949;
			
			// aapt resource value: 0x7f0a009c
			public const int support_simple_spinner_dropdown_item = 2131361948;
			
			// aapt resource value: 0x7f0a009e
			public const int SupportMenuView = 2131361950;

			// aapt resource value: 0x7f0a009f
			public const int TimePicker = 2131361951;
			
			// aapt resource value: 0x7f0a00a0
			public const int tooltip = 2131361952;

			// aapt resource value: 0x7f0a00a1
			public const int TwitterAnnounceView = 2131361953;

			// aapt resource value: 0x7f0a00a2
			public const int UsefulInfoDetailDialog = 2131361954;

			// aapt resource value: 0x7f0a00a3
			public const int VaccineSchedulerLoginDialog = 2131361955;

			// aapt resource value: 0x7f0a00a4
			public const int VerticalProgressDialog = 2131361956;
			
			// aapt resource value: 0x7f0a00a5
			public const int QRScanView = 2131361957;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f0b0000
			public const int LGVaccineCloseMenu = 2131427328;

			// aapt resource value: 0x7f0b0001
			public const int MainMenu = 2131427329;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f0c004a
			public const int abc_action_bar_home_description = 2131492938;

			// aapt resource value: 0x7f0c004b
			public const int abc_action_bar_up_description = 2131492939;

			// aapt resource value: 0x7f0c004c
			public const int abc_action_menu_overflow_description = 2131492940;
			
			// aapt resource value: 0x7f0c004d
			public const int abc_action_mode_done = 2131492941;
			
			// aapt resource value: 0x7f0c004e
			public const int abc_activity_chooser_view_see_all = 2131492942;
			
			// aapt resource value: 0x7f0c004f
			public const int abc_activitychooserview_choose_application = 2131492943;
			
			// aapt resource value: 0x7f0c0050
			public const int abc_capital_off = 2131492944;
			
			// aapt resource value: 0x7f0c0051
			public const int abc_capital_on = 2131492945;
			
			// aapt resource value: 0x7f0c0052
			public const int abc_font_family_body_1_material = 2131492946;
			
			// aapt resource value: 0x7f0c0053
			public const int abc_font_family_body_2_material = 2131492947;
			
			// aapt resource value: 0x7f0c0054
			public const int abc_font_family_button_material = 2131492948;
			
			// aapt resource value: 0x7f0c0055
			public const int abc_font_family_caption_material = 2131492949;
			
			// aapt resource value: 0x7f0c0056
			public const int abc_font_family_display_1_material = 2131492950;
			
			// aapt resource value: 0x7f0c0057
			public const int abc_font_family_display_2_material = 2131492951;
			
			// aapt resource value: 0x7f0c0058
			public const int abc_font_family_display_3_material = 2131492952;
			
			// aapt resource value: 0x7f0c0059
			public const int abc_font_family_display_4_material = 2131492953;
			
			// aapt resource value: 0x7f0c005a
			public const int abc_font_family_headline_material = 2131492954;
			
			// aapt resource value: 0x7f0c005b
			public const int abc_font_family_menu_material = 2131492955;
			
			// aapt resource value: 0x7f0c005c
			public const int abc_font_family_subhead_material = 2131492956;
			
			// aapt resource value: 0x7f0c005d
			public const int abc_font_family_title_material = 2131492957;
			
			// aapt resource value: 0x7f0c005e
			public const int abc_search_hint = 2131492958;
			
			// aapt resource value: 0x7f0c005f
			public const int abc_searchview_description_clear = 2131492959;
			
			// aapt resource value: 0x7f0c0060
			public const int abc_searchview_description_query = 2131492960;
			
			// aapt resource value: 0x7f0c0061
			public const int abc_searchview_description_search = 2131492961;
			
			// aapt resource value: 0x7f0c0062
			public const int abc_searchview_description_submit = 2131492962;
			
			// aapt resource value: 0x7f0c0063
			public const int abc_searchview_description_voice = 2131492963;
			
			// aapt resource value: 0x7f0c0064
			public const int abc_shareactionprovider_share_with = 2131492964;
			
			// aapt resource value: 0x7f0c0065
			public const int abc_shareactionprovider_share_with_application = 2131492965;
			
			// aapt resource value: 0x7f0c0066
			public const int abc_toolbar_collapse_description = 2131492966;

			// aapt resource value: 0x7f0c0002
			public const int AboutGA = 2131492866;

			// aapt resource value: 0x7f0c0003
			public const int AboutGASend = 2131492867;

			// aapt resource value: 0x7f0c0004
			public const int AboutGAStop = 2131492868;

			// aapt resource value: 0x7f0c0005
			public const int AboutSend = 2131492869;

			// aapt resource value: 0x7f0c0006
			public const int AboutSendDetail = 2131492870;

			// aapt resource value: 0x7f0c0067
			public const int addNewScheduleButtonTitle = 2131492967;

			// aapt resource value: 0x7f0c0000
			public const int AMonthBeforeNotificationSelect = 2131492864;

			// aapt resource value: 0x7f0c0069
			public const int appbar_scrolling_view_behavior = 2131492969;

			// aapt resource value: 0x7f0c0008
			public const int ApplicationName = 2131492872;

			// aapt resource value: 0x7f0c0068
			public const int app_name = 2131492968;

			// aapt resource value: 0x7f0c0007
			public const int AppVersionName = 2131492871;

			// aapt resource value: 0x7f0c0009
			public const int AvailableVaccineTitle = 2131492873;

			// aapt resource value: 0x7f0c0001
			public const int AWeekBeforeNotificationSelect = 2131492865;

			// aapt resource value: 0x7f0c000a
			public const int BackupData = 2131492874;

			// aapt resource value: 0x7f0c000b
			public const int BadyRegisterAffirmContentsPregnancy = 2131492875;

			// aapt resource value: 0x7f0c000c
			public const int BadyRegisterAffirmContentsPregnancyBMI = 2131492876;

			// aapt resource value: 0x7f0c000d
			public const int BadyRegisterAffirmContentsPregnancyHeight = 2131492877;

			// aapt resource value: 0x7f0c000e
			public const int BadyRegisterContentsPregnancy = 2131492878;

			// aapt resource value: 0x7f0c006a
			public const int bottom_sheet_behavior = 2131492970;

			// aapt resource value: 0x7f0c000f
			public const int CaleandarlegendChildHealthCare = 2131492879;

			// aapt resource value: 0x7f0c0010
			public const int CaleandarlegendPregnancyDiagnosis = 2131492880;

			// aapt resource value: 0x7f0c0011
			public const int CaleandarlegendSchedule = 2131492881;

			// aapt resource value: 0x7f0c0012
			public const int CaleandarlegendTitle = 2131492882;

			// aapt resource value: 0x7f0c0013
			public const int CalendarViewText = 2131492883;

			// aapt resource value: 0x7f0c0014
			public const int Cancel = 2131492884;

			// aapt resource value: 0x7f0c006b
			public const int character_counter_pattern = 2131492971;

			// aapt resource value: 0x7f0c006c
			public const int childBirthInfo = 2131492972;

			// aapt resource value: 0x7f0c0015
			public const int ChildNotificationSelect = 2131492885;

			// aapt resource value: 0x7f0c0016
			public const int ChildRegisterContentsViewText = 2131492886;

			// aapt resource value: 0x7f0c0017
			public const int ChildRegisterFinishContentsPregnancy = 2131492887;

			// aapt resource value: 0x7f0c006d
			public const int clearDataButtonTitle = 2131492973;

			// aapt resource value: 0x7f0c006e
			public const int close = 2131492974;

			// aapt resource value: 0x7f0c0087
			public const int common_google_play_services_enable_button = 2131492999;

			// aapt resource value: 0x7f0c0088
			public const int common_google_play_services_enable_text = 2131493000;

			// aapt resource value: 0x7f0c0089
			public const int common_google_play_services_enable_title = 2131493001;

			// aapt resource value: 0x7f0c008a
			public const int common_google_play_services_install_button = 2131493002;

			// aapt resource value: 0x7f0c008b
			public const int common_google_play_services_install_text = 2131493003;

			// aapt resource value: 0x7f0c008c
			public const int common_google_play_services_install_title = 2131493004;

			// aapt resource value: 0x7f0c008d
			public const int common_google_play_services_notification_ticker = 2131493005;

			// aapt resource value: 0x7f0c008e
			public const int common_google_play_services_unknown_issue = 2131493006;

			// aapt resource value: 0x7f0c008f
			public const int common_google_play_services_unsupported_text = 2131493007;

			// aapt resource value: 0x7f0c0090
			public const int common_google_play_services_update_button = 2131493008;

			// aapt resource value: 0x7f0c0091
			public const int common_google_play_services_update_text = 2131493009;

			// aapt resource value: 0x7f0c0092
			public const int common_google_play_services_update_title = 2131493010;

			// aapt resource value: 0x7f0c0093
			public const int common_google_play_services_updating_text = 2131493011;

			// aapt resource value: 0x7f0c0094
			public const int common_google_play_services_wear_update_text = 2131493012;

			// aapt resource value: 0x7f0c0095
			public const int common_open_on_phone = 2131493013;

			// aapt resource value: 0x7f0c0096
			public const int common_signin_button_text = 2131493014;

			// aapt resource value: 0x7f0c0097
			public const int common_signin_button_text_long = 2131493015;

			// aapt resource value: 0x7f0c006f
			public const int com_facebook_device_auth_instructions = 2131492975;

			// aapt resource value: 0x7f0c0070
			public const int com_facebook_image_download_unknown_error = 2131492976;

			// aapt resource value: 0x7f0c0071
			public const int com_facebook_internet_permission_error_message = 2131492977;

			// aapt resource value: 0x7f0c0072
			public const int com_facebook_internet_permission_error_title = 2131492978;

			// aapt resource value: 0x7f0c0073
			public const int com_facebook_like_button_liked = 2131492979;

			// aapt resource value: 0x7f0c0074
			public const int com_facebook_like_button_not_liked = 2131492980;

			// aapt resource value: 0x7f0c0075
			public const int com_facebook_loading = 2131492981;

			// aapt resource value: 0x7f0c0076
			public const int com_facebook_loginview_cancel_action = 2131492982;

			// aapt resource value: 0x7f0c0077
			public const int com_facebook_loginview_log_in_button = 2131492983;

			// aapt resource value: 0x7f0c0078
			public const int com_facebook_loginview_log_in_button_continue = 2131492984;

			// aapt resource value: 0x7f0c0079
			public const int com_facebook_loginview_log_in_button_long = 2131492985;

			// aapt resource value: 0x7f0c007a
			public const int com_facebook_loginview_log_out_action = 2131492986;

			// aapt resource value: 0x7f0c007b
			public const int com_facebook_loginview_log_out_button = 2131492987;

			// aapt resource value: 0x7f0c007c
			public const int com_facebook_loginview_logged_in_as = 2131492988;

			// aapt resource value: 0x7f0c007d
			public const int com_facebook_loginview_logged_in_using_facebook = 2131492989;

			// aapt resource value: 0x7f0c007f
			public const int com_facebook_send_button_text = 2131492991;

			// aapt resource value: 0x7f0c0080
			public const int com_facebook_share_button_text = 2131492992;

			// aapt resource value: 0x7f0c0081
			public const int com_facebook_smart_device_instructions = 2131492993;

			// aapt resource value: 0x7f0c0082
			public const int com_facebook_smart_device_instructions_or = 2131492994;

			// aapt resource value: 0x7f0c0083
			public const int com_facebook_smart_login_confirmation_cancel = 2131492995;

			// aapt resource value: 0x7f0c0084
			public const int com_facebook_smart_login_confirmation_continue_as = 2131492996;

			// aapt resource value: 0x7f0c0085
			public const int com_facebook_smart_login_confirmation_title = 2131492997;

			// aapt resource value: 0x7f0c0086
			public const int com_facebook_tooltip_default = 2131492998;

			// aapt resource value: 0x7f0c0018
			public const int DatePickerTitle = 2131492888;

			// aapt resource value: 0x7f0c0019
			public const int DateTimePickerTitle = 2131492889;

			// aapt resource value: 0x7f0c0098
			public const int default_web_client_id = 2131493016;

			// aapt resource value: 0x7f0c001a
			public const int EventNotificationSelect = 2131492890;

			// aapt resource value: 0x7f0c0099
			public const int facebook_app_id = 2131493017;

			// aapt resource value: 0x7f0c009a
			public const int fb_login_protocol_scheme = 2131493018;

			// aapt resource value: 0x7f0c009b
			public const int fcm_fallback_notification_channel_label = 2131493019;

			// aapt resource value: 0x7f0c009c
			public const int firebase_database_url = 2131493020;

			// aapt resource value: 0x7f0c001b
			public const int GAFooter = 2131492891;

			// aapt resource value: 0x7f0c001c
			public const int GAHead = 2131492892;

			// aapt resource value: 0x7f0c001d
			public const int GAOff = 2131492893;

			// aapt resource value: 0x7f0c001e
			public const int GAOn = 2131492894;

			// aapt resource value: 0x7f0c001f
			public const int GAPrivacyPolicy = 2131492895;

			// aapt resource value: 0x7f0c0020
			public const int GASelect = 2131492896;

			// aapt resource value: 0x7f0c0021
			public const int GASendTo = 2131492897;

			// aapt resource value: 0x7f0c009d
			public const int gcm_defaultSenderId = 2131493021;

			// aapt resource value: 0x7f0c009e
			public const int google_api_key = 2131493022;

			// aapt resource value: 0x7f0c009f
			public const int google_app_id = 2131493023;

			// aapt resource value: 0x7f0c00a0
			public const int google_crash_reporting_api_key = 2131493024;

			// aapt resource value: 0x7f0c00a1
			public const int google_storage_bucket = 2131493025;

			// aapt resource value: 0x7f0c0022
			public const int Hello = 2131492898;

			// aapt resource value: 0x7f0c0023
			public const int HospitalAgencyReservationLink = 2131492899;

			// aapt resource value: 0x7f0c0024
			public const int HospitalSearch = 2131492900;

			// aapt resource value: 0x7f0c00a2
			public const int ifBornTapHereMessage = 2131493026;

			// aapt resource value: 0x7f0c0025
			public const int InputVaccineCompletionTip = 2131492901;

			// aapt resource value: 0x7f0c00a3
			public const int legendChildHealthCare = 2131493027;

			// aapt resource value: 0x7f0c00a4
			public const int legendEvent = 2131493028;

			// aapt resource value: 0x7f0c00a5
			public const int legendMemo = 2131493029;

			// aapt resource value: 0x7f0c00a6
			public const int legendMemoTitle = 2131493030;

			// aapt resource value: 0x7f0c00a7
			public const int legendPregnancyDiagnosis = 2131493031;

			// aapt resource value: 0x7f0c00a8
			public const int legendRecordTitle = 2131493032;

			// aapt resource value: 0x7f0c00a9
			public const int legendSchedule = 2131493033;

			// aapt resource value: 0x7f0c00aa
			public const int legendTitle = 2131493034;

			// aapt resource value: 0x7f0c00ab
			public const int library_name = 2131493035;

			// aapt resource value: 0x7f0c0026
			public const int LocalNotificationTip = 2131492902;

			// aapt resource value: 0x7f0c00ac
			public const int loginGuide = 2131493036;

			// aapt resource value: 0x7f0c0027
			public const int LoginProfileConfirmInformation = 2131492903;

			// aapt resource value: 0x7f0c0028
			public const int LoginProfileGenreSelectInformation = 2131492904;

			// aapt resource value: 0x7f0c002a
			public const int MorbidityHistory = 2131492906;

			// aapt resource value: 0x7f0c0029
			public const int LORRIRIACompany = 2131492905;

			// aapt resource value: 0x7f0c002b
			public const int MultiLanguageHint = 2131492907;

			// aapt resource value: 0x7f0c002c
			public const int NextAvailableVaccineTitle = 2131492908;

			// aapt resource value: 0x7f0c002d
			public const int NextVaccineSchedule = 2131492909;

			// aapt resource value: 0x7f0c002e
			public const int NextVaccineScheduleTitle = 2131492910;

			// aapt resource value: 0x7f0c0030
			public const int NotificationOff = 2131492912;

			// aapt resource value: 0x7f0c0031
			public const int NotificationOn = 2131492913;

			// aapt resource value: 0x7f0c0032
			public const int NotificationSelect = 2131492914;

			// aapt resource value: 0x7f0c002f
			public const int NoVaccineSelectedTitle = 2131492911;

			// aapt resource value: 0x7f0c0033
			public const int OK = 2131492915;

			// aapt resource value: 0x7f0c00ad
			public const int open = 2131493037;

			// aapt resource value: 0x7f0c00ae
			public const int password_toggle_content_description = 2131493038;

			// aapt resource value: 0x7f0c00af
			public const int path_password_eye = 2131493039;

			// aapt resource value: 0x7f0c00b0
			public const int path_password_eye_mask_strike_through = 2131493040;

			// aapt resource value: 0x7f0c00b1
			public const int path_password_eye_mask_visible = 2131493041;

			// aapt resource value: 0x7f0c00b2
			public const int path_password_strike_through = 2131493042;

			// aapt resource value: 0x7f0c0034
			public const int PersonalInfo = 2131492916;

			// aapt resource value: 0x7f0c0035
			public const int PersonalInfoProtect = 2131492917;

			// aapt resource value: 0x7f0c0036
			public const int PregnancyNotificationSelect = 2131492918;

			// aapt resource value: 0x7f0c00b3
			public const int pushDateTip = 2131493043;

			// aapt resource value: 0x7f0c00b4
			public const int pushSettingTip = 2131493044;

			// aapt resource value: 0x7f0c00b5
			public const int pushTimeTip = 2131493045;

			// aapt resource value: 0x7f0c00b6
			public const int radioLabelCalendar = 2131493046;

			// aapt resource value: 0x7f0c00b7
			public const int radioLabelEvent = 2131493047;

			// aapt resource value: 0x7f0c00b8
			public const int radioLabelVaccine = 2131493048;

			// aapt resource value: 0x7f0c00b9
			public const int returnButtonTitle = 2131493049;

			// aapt resource value: 0x7f0c0037
			public const int Rregulation = 2131492919;

			// aapt resource value: 0x7f0c00ba
			public const int search_menu_title = 2131493050;

			// aapt resource value: 0x7f0c0038
			public const int SetPickerToday = 2131492920;

			// aapt resource value: 0x7f0c00bb
			public const int settingButtonTitle = 2131493051;

			// aapt resource value: 0x7f0c0039
			public const int SkipRegisterPage = 2131492921;

			// aapt resource value: 0x7f0c00bc
			public const int status_bar_notification_info_overflow = 2131493052;

			// aapt resource value: 0x7f0c003a
			public const int ThreeDaysBeforeNotificationSelect = 2131492922;

			// aapt resource value: 0x7f0c00bd
			public const int title_activity_webview = 2131493053;

			// aapt resource value: 0x7f0c003b
			public const int TodayNotificationSelect = 2131492923;

			// aapt resource value: 0x7f0c003c
			public const int TwitterAnnounceAlertMessage = 2131492924;

			// aapt resource value: 0x7f0c003d
			public const int TxtAboutGASend = 2131492925;

			// aapt resource value: 0x7f0c003e
			public const int TxtAboutGAStop = 2131492926;

			// aapt resource value: 0x7f0c003f
			public const int TxtGAPrivacyPolicy = 2131492927;

			// aapt resource value: 0x7f0c0040
			public const int TxtGASendTo = 2131492928;

			// aapt resource value: 0x7f0c0041
			public const int TxtGAWhenStop = 2131492929;

			// aapt resource value: 0x7f0c0042
			public const int VaccinationLegalAlertMessage = 2131492930;

			// aapt resource value: 0x7f0c0043
			public const int VaccineCompletionTip = 2131492931;

			// aapt resource value: 0x7f0c0044
			public const int VaccineHistory = 2131492932;

			// aapt resource value: 0x7f0c0045
			public const int VaccineNotificationSelect = 2131492933;

			// aapt resource value: 0x7f0c0046
			public const int VaccineScheduleDuedateErrorMessage = 2131492934;

			// aapt resource value: 0x7f0c0047
			public const int VaccineScheduleTip = 2131492935;

			// aapt resource value: 0x7f0c0048
			public const int VaccineSchedulerStart = 2131492936;

			// aapt resource value: 0x7f0c0049
			public const int YesterdayNotificationSelect = 2131492937;
			
			// aapt resource value: 0x7f0c00be
			public const int FailedToAuthenticateOnThisDevice = 2131493054;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Animation {
			
			// aapt resource value: 0x7f010000
			public const int activitySlideInDown = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int activitySlideOutUp = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int customPopupViewSlideUp = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int customPopupViewSlideUpContrary = 2130771971;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Attribute {
			
			// aapt resource value: 0x7f030000
			public const int state_empty = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int state_expanded = 2130903041;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f050000
			public const int ChildRegisterContentsViewClassChangeChildColorSelecter = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int DrawableHomeViewUsefulInfoBackgroundColor = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int LGDailyDetailScheduleAdapterBabyNameBackgroundColor = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int LGDailyDetailScheduleAdapterClassColor = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int LGDailyDetailScheduleAdapterClassTextColor = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int LGDailyDetailScheduleAdapterFetalNameBackgroundColor = 2131034117;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Dimension {
			
			// aapt resource value: 0x7f060000
			public const int BabyIconHeight = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int BabyIconLeftMargin = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int BabyIconRightMargin = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int BabyIconTopMargin = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int ChildIconHeight = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int ChildIconLeftMargin = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int ChildIconRightMargin = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int ChildIconTopMargin = 2131099655;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f0d0000
			public const int AlertDialogCustom = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int CustomAlertDialogTheme = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int ProgressDialog_Vertical = 2131558402;
			
			// aapt resource value: 0x7f0d0003
			public const int Theme_AppCompat_Dialog_Alert = 2131558403;
			
			// aapt resource value: 0x7f0d0004
			public const int TwitterDialog_Show = 2131558404;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f0e0000
			public const int analytics_config = 2131623936;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
