#pragma warning disable 1591

namespace BribeVio.Droid
{
	/// <summary>
	///  Auto-generated helper class that defines which resources exist in your program.
	/// </summary>
	public partial class Resource
	{
		public partial class Layout
		{
			
			/// <summary>Layout abc_action_bar_title_item</summary>
			public const int abc_action_bar_title_item = 2130903040;
			
			/// <summary>Layout abc_action_bar_up_container</summary>
			public const int abc_action_bar_up_container = 2130903041;
			
			/// <summary>Layout abc_action_menu_item_layout</summary>
			public const int abc_action_menu_item_layout = 2130903042;
			
			/// <summary>Layout abc_action_menu_layout</summary>
			public const int abc_action_menu_layout = 2130903043;
			
			/// <summary>Layout abc_action_mode_bar</summary>
			public const int abc_action_mode_bar = 2130903044;
			
			/// <summary>Layout abc_action_mode_close_item_material</summary>
			public const int abc_action_mode_close_item_material = 2130903045;
			
			/// <summary>Layout abc_activity_chooser_view</summary>
			public const int abc_activity_chooser_view = 2130903046;
			
			/// <summary>Layout abc_activity_chooser_view_list_item</summary>
			public const int abc_activity_chooser_view_list_item = 2130903047;
			
			/// <summary>Layout abc_alert_dialog_button_bar_material</summary>
			public const int abc_alert_dialog_button_bar_material = 2130903048;
			
			/// <summary>Layout abc_alert_dialog_material</summary>
			public const int abc_alert_dialog_material = 2130903049;
			
			/// <summary>Layout abc_alert_dialog_title_material</summary>
			public const int abc_alert_dialog_title_material = 2130903050;
			
			/// <summary>Layout abc_cascading_menu_item_layout</summary>
			public const int abc_cascading_menu_item_layout = 2130903051;
			
			/// <summary>Layout abc_dialog_title_material</summary>
			public const int abc_dialog_title_material = 2130903052;
			
			/// <summary>Layout abc_expanded_menu_layout</summary>
			public const int abc_expanded_menu_layout = 2130903053;
			
			/// <summary>Layout abc_list_menu_item_checkbox</summary>
			public const int abc_list_menu_item_checkbox = 2130903054;
			
			/// <summary>Layout abc_list_menu_item_icon</summary>
			public const int abc_list_menu_item_icon = 2130903055;
			
			/// <summary>Layout abc_list_menu_item_layout</summary>
			public const int abc_list_menu_item_layout = 2130903056;
			
			/// <summary>Layout abc_list_menu_item_radio</summary>
			public const int abc_list_menu_item_radio = 2130903057;
			
			/// <summary>Layout abc_popup_menu_header_item_layout</summary>
			public const int abc_popup_menu_header_item_layout = 2130903058;
			
			/// <summary>Layout abc_popup_menu_item_layout</summary>
			public const int abc_popup_menu_item_layout = 2130903059;
			
			/// <summary>Layout abc_screen_content_include</summary>
			public const int abc_screen_content_include = 2130903060;
			
			/// <summary>Layout abc_screen_simple</summary>
			public const int abc_screen_simple = 2130903061;
			
			/// <summary>Layout abc_screen_simple_overlay_action_mode</summary>
			public const int abc_screen_simple_overlay_action_mode = 2130903062;
			
			/// <summary>Layout abc_screen_toolbar</summary>
			public const int abc_screen_toolbar = 2130903063;
			
			/// <summary>Layout abc_search_dropdown_item_icons_2line</summary>
			public const int abc_search_dropdown_item_icons_2line = 2130903064;
			
			/// <summary>Layout abc_search_view</summary>
			public const int abc_search_view = 2130903065;
			
			/// <summary>Layout abc_select_dialog_material</summary>
			public const int abc_select_dialog_material = 2130903066;
			
			/// <summary>Layout abc_tooltip</summary>
			public const int abc_tooltip = 2130903067;
			
			/// <summary>Layout AccountExistDialogView</summary>
			public const int AccountExistDialogView = 2130903068;
			
			/// <summary>Layout ActionBarDivider</summary>
			public const int ActionBarDivider = 2130903069;
			
			/// <summary>Layout activity_webview</summary>
			public const int activity_webview = 2130903070;
			
			/// <summary>Layout area_item_spinner</summary>
			public const int area_item_spinner = 2130903071;
			
			/// <summary>Layout BabyRegisterAffirmContentsView</summary>
			public const int BabyRegisterAffirmContentsView = 2130903072;
			
			/// <summary>Layout BabyRegisterContentsView</summary>
			public const int BabyRegisterContentsView = 2130903073;
			
			/// <summary>Layout browser_actions_context_menu_page</summary>
			public const int browser_actions_context_menu_page = 2130903074;
			
			/// <summary>Layout browser_actions_context_menu_row</summary>
			public const int browser_actions_context_menu_row = 2130903075;
			
			/// <summary>Layout CalendarLegendView</summary>
			public const int CalendarLegendView = 2130903076;
			
			/// <summary>Layout CalendarView</summary>
			public const int CalendarView = 2130903077;
			
			/// <summary>Layout CalendarWebView</summary>
			public const int CalendarWebView = 2130903078;
			
			/// <summary>Layout ChildRegisterAffirmContentsView</summary>
			public const int ChildRegisterAffirmContentsView = 2130903079;
			
			/// <summary>Layout ChildRegisterContentsView</summary>
			public const int ChildRegisterContentsView = 2130903080;
			
			/// <summary>Layout ChildRegisterFinishContentsView</summary>
			public const int ChildRegisterFinishContentsView = 2130903081;
			
			/// <summary>Layout com_facebook_activity_layout</summary>
			public const int com_facebook_activity_layout = 2130903082;
			
			/// <summary>Layout com_facebook_device_auth_dialog_fragment</summary>
			public const int com_facebook_device_auth_dialog_fragment = 2130903083;
			
			/// <summary>Layout com_facebook_login_fragment</summary>
			public const int com_facebook_login_fragment = 2130903084;
			
			/// <summary>Layout com_facebook_smart_device_dialog_fragment</summary>
			public const int com_facebook_smart_device_dialog_fragment = 2130903085;
			
			/// <summary>Layout com_facebook_tooltip_bubble</summary>
			public const int com_facebook_tooltip_bubble = 2130903086;
			
			/// <summary>Layout CommonChildListView</summary>
			public const int CommonChildListView = 2130903087;
			
			/// <summary>Layout CommonWebView</summary>
			public const int CommonWebView = 2130903088;
			
			/// <summary>Layout CustomOverlayView</summary>
			public const int CustomOverlayView = 2130903089;
			
			/// <summary>Layout DailyScheduleActionBar</summary>
			public const int DailyScheduleActionBar = 2130903090;
			
			/// <summary>Layout DailyScheduleView</summary>
			public const int DailyScheduleView = 2130903091;
			
			/// <summary>Layout DatePicker</summary>
			public const int DatePicker = 2130903092;
			
			/// <summary>Layout DatePickerTitle</summary>
			public const int DatePickerTitle = 2130903093;
			
			/// <summary>Layout DateTimePicker</summary>
			public const int DateTimePicker = 2130903094;
			
			/// <summary>Layout design_bottom_navigation_item</summary>
			public const int design_bottom_navigation_item = 2130903095;
			
			/// <summary>Layout design_bottom_sheet_dialog</summary>
			public const int design_bottom_sheet_dialog = 2130903096;
			
			/// <summary>Layout design_layout_snackbar</summary>
			public const int design_layout_snackbar = 2130903097;
			
			/// <summary>Layout design_layout_snackbar_include</summary>
			public const int design_layout_snackbar_include = 2130903098;
			
			/// <summary>Layout design_layout_tab_icon</summary>
			public const int design_layout_tab_icon = 2130903099;
			
			/// <summary>Layout design_layout_tab_text</summary>
			public const int design_layout_tab_text = 2130903100;
			
			/// <summary>Layout design_menu_item_action_area</summary>
			public const int design_menu_item_action_area = 2130903101;
			
			/// <summary>Layout design_navigation_item</summary>
			public const int design_navigation_item = 2130903102;
			
			/// <summary>Layout design_navigation_item_header</summary>
			public const int design_navigation_item_header = 2130903103;
			
			/// <summary>Layout design_navigation_item_separator</summary>
			public const int design_navigation_item_separator = 2130903104;
			
			/// <summary>Layout design_navigation_item_subheader</summary>
			public const int design_navigation_item_subheader = 2130903105;
			
			/// <summary>Layout design_navigation_menu</summary>
			public const int design_navigation_menu = 2130903106;
			
			/// <summary>Layout design_navigation_menu_item</summary>
			public const int design_navigation_menu_item = 2130903107;
			
			/// <summary>Layout design_text_input_password_icon</summary>
			public const int design_text_input_password_icon = 2130903108;
			
			/// <summary>Layout DialogContent</summary>
			public const int DialogContent = 2130903109;
			
			/// <summary>Layout DialogTitle</summary>
			public const int DialogTitle = 2130903110;
			
			/// <summary>Layout GA</summary>
			public const int GA = 2130903111;
			
			/// <summary>Layout GuestAccountDialog</summary>
			public const int GuestAccountDialog = 2130903112;
			
			/// <summary>Layout GuestBackupView</summary>
			public const int GuestBackupView = 2130903113;
			
			/// <summary>Layout HealthCareDisplayView</summary>
			public const int HealthCareDisplayView = 2130903114;
			
			/// <summary>Layout HealthCareInputView</summary>
			public const int HealthCareInputView = 2130903115;
			
			/// <summary>Layout HealthCareSubView</summary>
			public const int HealthCareSubView = 2130903116;
			
			/// <summary>Layout HomeView</summary>
			public const int HomeView = 2130903117;
			
			/// <summary>Layout HomeWebView</summary>
			public const int HomeWebView = 2130903118;
			
			/// <summary>Layout IDCooperationPopupView</summary>
			public const int IDCooperationPopupView = 2130903119;
			
			/// <summary>Layout IDLinkSettingView</summary>
			public const int IDLinkSettingView = 2130903120;
			
			/// <summary>Layout IDLinkWebView</summary>
			public const int IDLinkWebView = 2130903121;
			
			/// <summary>Layout Item_CategorySpinner</summary>
			public const int Item_CategorySpinner = 2130903122;
			
			/// <summary>Layout Item_CategorySpinnerDropDown</summary>
			public const int Item_CategorySpinnerDropDown = 2130903123;
			
			/// <summary>Layout Item_ChildList</summary>
			public const int Item_ChildList = 2130903124;
			
			/// <summary>Layout Item_ChildSpinner</summary>
			public const int Item_ChildSpinner = 2130903125;
			
			/// <summary>Layout Item_ChildSpinnerDropDown</summary>
			public const int Item_ChildSpinnerDropDown = 2130903126;
			
			/// <summary>Layout Item_GenreSelectView</summary>
			public const int Item_GenreSelectView = 2130903127;
			
			/// <summary>Layout Item_LGScheduleChildName</summary>
			public const int Item_LGScheduleChildName = 2130903128;
			
			/// <summary>Layout Item_LGScheduleDetailButton</summary>
			public const int Item_LGScheduleDetailButton = 2130903129;
			
			/// <summary>Layout Item_LGScheduleDetailChildDividerView</summary>
			public const int Item_LGScheduleDetailChildDividerView = 2130903130;
			
			/// <summary>Layout Item_LGScheduleDetailDividerRow</summary>
			public const int Item_LGScheduleDetailDividerRow = 2130903131;
			
			/// <summary>Layout Item_LGScheduleDetailVaccine</summary>
			public const int Item_LGScheduleDetailVaccine = 2130903132;
			
			/// <summary>Layout Item_LGScheduleHospital</summary>
			public const int Item_LGScheduleHospital = 2130903133;
			
			/// <summary>Layout Item_MenuRow</summary>
			public const int Item_MenuRow = 2130903134;
			
			/// <summary>Layout Item_MenuSchedule</summary>
			public const int Item_MenuSchedule = 2130903135;
			
			/// <summary>Layout Item_MenuScheduleRow</summary>
			public const int Item_MenuScheduleRow = 2130903136;
			
			/// <summary>Layout Item_MenuSection</summary>
			public const int Item_MenuSection = 2130903137;
			
			/// <summary>Layout Item_MenuViewSection_Space</summary>
			public const int Item_MenuViewSection_Space = 2130903138;
			
			/// <summary>Layout item_MyPlan</summary>
			public const int item_MyPlan = 2130903139;
			
			/// <summary>Layout Item_NoticeRow</summary>
			public const int Item_NoticeRow = 2130903140;
			
			/// <summary>Layout Item_RecommendView</summary>
			public const int Item_RecommendView = 2130903141;
			
			/// <summary>Layout Item_RecommendViewExtra</summary>
			public const int Item_RecommendViewExtra = 2130903142;
			
			/// <summary>Layout Item_RecordView</summary>
			public const int Item_RecordView = 2130903143;
			
			/// <summary>Layout Item_ScheduleDetailDividerRow</summary>
			public const int Item_ScheduleDetailDividerRow = 2130903144;
			
			/// <summary>Layout Item_ScheduleDetailItem</summary>
			public const int Item_ScheduleDetailItem = 2130903145;
			
			/// <summary>Layout Item_ScheduleDetailMaternityCheck</summary>
			public const int Item_ScheduleDetailMaternityCheck = 2130903146;
			
			/// <summary>Layout Item_ScheduleDetailMemo</summary>
			public const int Item_ScheduleDetailMemo = 2130903147;
			
			/// <summary>Layout Item_ScheduleDetailSection</summary>
			public const int Item_ScheduleDetailSection = 2130903148;
			
			/// <summary>Layout Item_ScheduleDetailSubHeader</summary>
			public const int Item_ScheduleDetailSubHeader = 2130903149;
			
			/// <summary>Layout Item_SettingMenuCommon</summary>
			public const int Item_SettingMenuCommon = 2130903150;
			
			/// <summary>Layout Item_SettingMenuViewSection_Space</summary>
			public const int Item_SettingMenuViewSection_Space = 2130903151;
			
			/// <summary>Layout Item_YearSpinner</summary>
			public const int Item_YearSpinner = 2130903152;
			
			/// <summary>Layout Item_YearSpinnerDropDown</summary>
			public const int Item_YearSpinnerDropDown = 2130903153;
			
			/// <summary>Layout LGDailyDetailScheduleView</summary>
			public const int LGDailyDetailScheduleView = 2130903154;
			
			/// <summary>Layout ListDivider</summary>
			public const int ListDivider = 2130903155;
			
			/// <summary>Layout LoadingBar</summary>
			public const int LoadingBar = 2130903156;
			
			/// <summary>Layout LoginConfirmView</summary>
			public const int LoginConfirmView = 2130903157;
			
			/// <summary>Layout LoginNewAccountView</summary>
			public const int LoginNewAccountView = 2130903158;
			
			/// <summary>Layout LoginProfileConfirmView</summary>
			public const int LoginProfileConfirmView = 2130903159;
			
			/// <summary>Layout LoginProfileDialog</summary>
			public const int LoginProfileDialog = 2130903160;
			
			/// <summary>Layout LoginProfileFinishView</summary>
			public const int LoginProfileFinishView = 2130903161;
			
			/// <summary>Layout LoginProfileGenreSelectView</summary>
			public const int LoginProfileGenreSelectView = 2130903162;
			
			/// <summary>Layout LoginProfileInputAndroidView</summary>
			public const int LoginProfileInputAndroidView = 2130903163;
			
			/// <summary>Layout MainView</summary>
			public const int MainView = 2130903164;
			
			/// <summary>Layout MainViewDivider</summary>
			public const int MainViewDivider = 2130903165;
			
			/// <summary>Layout MainViewToolBar</summary>
			public const int MainViewToolBar = 2130903166;
			
			/// <summary>Layout MenuView</summary>
			public const int MenuView = 2130903167;
			
			/// <summary>Layout mtrl_layout_snackbar</summary>
			public const int mtrl_layout_snackbar = 2130903168;
			
			/// <summary>Layout mtrl_layout_snackbar_include</summary>
			public const int mtrl_layout_snackbar_include = 2130903169;
			
			/// <summary>Layout MultiLanguageView</summary>
			public const int MultiLanguageView = 2130903170;
			
			/// <summary>Layout NewAccountBabyRegisterView</summary>
			public const int NewAccountBabyRegisterView = 2130903171;
			
			/// <summary>Layout NewAccountChildRegisterView</summary>
			public const int NewAccountChildRegisterView = 2130903172;
			
			/// <summary>Layout NewAccountLoginProfileView</summary>
			public const int NewAccountLoginProfileView = 2130903173;
			
			/// <summary>Layout NoticeView</summary>
			public const int NoticeView = 2130903174;
			
			/// <summary>Layout NoticeView_Item</summary>
			public const int NoticeView_Item = 2130903175;
			
			/// <summary>Layout NoticeView_Tag</summary>
			public const int NoticeView_Tag = 2130903176;
			
			/// <summary>Layout NoticeWebView</summary>
			public const int NoticeWebView = 2130903177;
			
			/// <summary>Layout notification_action</summary>
			public const int notification_action = 2130903178;
			
			/// <summary>Layout notification_action_tombstone</summary>
			public const int notification_action_tombstone = 2130903179;
			
			/// <summary>Layout notification_media_action</summary>
			public const int notification_media_action = 2130903180;
			
			/// <summary>Layout notification_media_cancel_action</summary>
			public const int notification_media_cancel_action = 2130903181;
			
			/// <summary>Layout notification_template_big_media</summary>
			public const int notification_template_big_media = 2130903182;
			
			/// <summary>Layout notification_template_big_media_custom</summary>
			public const int notification_template_big_media_custom = 2130903183;
			
			/// <summary>Layout notification_template_big_media_narrow</summary>
			public const int notification_template_big_media_narrow = 2130903184;
			
			/// <summary>Layout notification_template_big_media_narrow_custom</summary>
			public const int notification_template_big_media_narrow_custom = 2130903185;
			
			/// <summary>Layout notification_template_custom_big</summary>
			public const int notification_template_custom_big = 2130903186;
			
			/// <summary>Layout notification_template_icon_group</summary>
			public const int notification_template_icon_group = 2130903187;
			
			/// <summary>Layout notification_template_lines_media</summary>
			public const int notification_template_lines_media = 2130903188;
			
			/// <summary>Layout notification_template_media</summary>
			public const int notification_template_media = 2130903189;
			
			/// <summary>Layout notification_template_media_custom</summary>
			public const int notification_template_media_custom = 2130903190;
			
			/// <summary>Layout notification_template_part_chronometer</summary>
			public const int notification_template_part_chronometer = 2130903191;
			
			/// <summary>Layout notification_template_part_time</summary>
			public const int notification_template_part_time = 2130903192;
			
			/// <summary>Layout QRScanView</summary>
			public const int QRScanView = 2130903193;
			
			/// <summary>Layout ReviewpopupDialog</summary>
			public const int ReviewpopupDialog = 2130903194;
			
			/// <summary>Layout select_dialog_item_material</summary>
			public const int select_dialog_item_material = 2130903195;
			
			/// <summary>Layout select_dialog_multichoice_material</summary>
			public const int select_dialog_multichoice_material = 2130903196;
			
			/// <summary>Layout select_dialog_singlechoice_material</summary>
			public const int select_dialog_singlechoice_material = 2130903197;
			
			/// <summary>Layout SelectBabyOrChildView</summary>
			public const int SelectBabyOrChildView = 2130903198;
			
			/// <summary>Layout SettingMenuView</summary>
			public const int SettingMenuView = 2130903199;
			
			/// <summary>Layout SettingView</summary>
			public const int SettingView = 2130903200;
			
			/// <summary>Layout SoftKeyboardTopToolView</summary>
			public const int SoftKeyboardTopToolView = 2130903201;
			
			/// <summary>Layout SplashScreen</summary>
			public const int SplashScreen = 2130903202;
			
			/// <summary>Layout support_simple_spinner_dropdown_item</summary>
			public const int support_simple_spinner_dropdown_item = 2130903203;
			
			/// <summary>Layout SupportMenu_EmptyItem</summary>
			public const int SupportMenu_EmptyItem = 2130903204;
			
			/// <summary>Layout SupportMenuView</summary>
			public const int SupportMenuView = 2130903205;
			
			/// <summary>Layout TimePicker</summary>
			public const int TimePicker = 2130903206;
			
			/// <summary>Layout TwitterAnnounceView</summary>
			public const int TwitterAnnounceView = 2130903207;
			
			/// <summary>Layout UsefulInfoDetailDialog</summary>
			public const int UsefulInfoDetailDialog = 2130903208;
			
			/// <summary>Layout VaccineSchedulerLoginDialog</summary>
			public const int VaccineSchedulerLoginDialog = 2130903209;
			
			/// <summary>Layout VerticalProgressDialog</summary>
			public const int VerticalProgressDialog = 2130903210;
			
			/// <summary>Layout zxingscanneractivitylayout</summary>
			public const int zxingscanneractivitylayout = 2130903211;
			
			/// <summary>Layout zxingscannerfragmentlayout</summary>
			public const int zxingscannerfragmentlayout = 2130903212;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			/// <summary>Menu LGVaccineCloseMenu</summary>
			public const int LGVaccineCloseMenu = 2131689472;
			
			/// <summary>Menu MainMenu</summary>
			public const int MainMenu = 2131689473;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class String
		{
			
			/// <summary>String AMonthBeforeNotificationSelect</summary>
			public const int AMonthBeforeNotificationSelect = 2131296392;
			
			/// <summary>String AWeekBeforeNotificationSelect</summary>
			public const int AWeekBeforeNotificationSelect = 2131296391;
			
			/// <summary>String AboutGA</summary>
			public const int AboutGA = 2131296429;
			
			/// <summary>String AboutGASend</summary>
			public const int AboutGASend = 2131296430;
			
			/// <summary>String AboutGAStop</summary>
			public const int AboutGAStop = 2131296438;
			
			/// <summary>String AboutSend</summary>
			public const int AboutSend = 2131296431;
			
			/// <summary>String AboutSendDetail</summary>
			public const int AboutSendDetail = 2131296433;
			
			/// <summary>String AppVersionName</summary>
			public const int AppVersionName = 2131296363;
			
			/// <summary>String AvailableVaccineTitle</summary>
			public const int AvailableVaccineTitle = 2131296409;
			
			/// <summary>String BackupData</summary>
			public const int BackupData = 2131296443;
			
			/// <summary>String BadyRegisterAffirmContentsPregnancy</summary>
			public const int BadyRegisterAffirmContentsPregnancy = 2131296364;
			
			/// <summary>String BadyRegisterAffirmContentsPregnancyBMI</summary>
			public const int BadyRegisterAffirmContentsPregnancyBMI = 2131296366;
			
			/// <summary>String BadyRegisterAffirmContentsPregnancyHeight</summary>
			public const int BadyRegisterAffirmContentsPregnancyHeight = 2131296365;
			
			/// <summary>String BadyRegisterContentsPregnancy</summary>
			public const int BadyRegisterContentsPregnancy = 2131296367;
			
			/// <summary>String CaleandarlegendChildHealthCare</summary>
			public const int CaleandarlegendChildHealthCare = 2131296359;
			
			/// <summary>String CaleandarlegendPregnancyDiagnosis</summary>
			public const int CaleandarlegendPregnancyDiagnosis = 2131296360;
			
			/// <summary>String CaleandarlegendSchedule</summary>
			public const int CaleandarlegendSchedule = 2131296358;
			
			/// <summary>String CaleandarlegendTitle</summary>
			public const int CaleandarlegendTitle = 2131296357;
			
			/// <summary>String CalendarViewText</summary>
			public const int CalendarViewText = 2131296361;
			
			/// <summary>String Cancel</summary>
			public const int Cancel = 2131296423;
			
			/// <summary>String ChildNotificationSelect</summary>
			public const int ChildNotificationSelect = 2131296382;
			
			/// <summary>String ChildRegisterContentsViewText</summary>
			public const int ChildRegisterContentsViewText = 2131296362;
			
			/// <summary>String ChildRegisterFinishContentsPregnancy</summary>
			public const int ChildRegisterFinishContentsPregnancy = 2131296368;
			
			/// <summary>String DatePickerTitle</summary>
			public const int DatePickerTitle = 2131296421;
			
			/// <summary>String DateTimePickerTitle</summary>
			public const int DateTimePickerTitle = 2131296374;
			
			/// <summary>String EventNotificationSelect</summary>
			public const int EventNotificationSelect = 2131296385;
			
			/// <summary>String GAFooter</summary>
			public const int GAFooter = 2131296425;
			
			/// <summary>String GAHead</summary>
			public const int GAHead = 2131296424;
			
			/// <summary>String GAOff</summary>
			public const int GAOff = 2131296428;
			
			/// <summary>String GAOn</summary>
			public const int GAOn = 2131296427;
			
			/// <summary>String GAPrivacyPolicy</summary>
			public const int GAPrivacyPolicy = 2131296436;
			
			/// <summary>String GASelect</summary>
			public const int GASelect = 2131296426;
			
			/// <summary>String GASendTo</summary>
			public const int GASendTo = 2131296434;
			
			/// <summary>String HospitalAgencyReservationLink</summary>
			public const int HospitalAgencyReservationLink = 2131296416;
			
			/// <summary>String HospitalSearch</summary>
			public const int HospitalSearch = 2131296415;
			
			/// <summary>String InputVaccineCompletionTip</summary>
			public const int InputVaccineCompletionTip = 2131296420;
			
			/// <summary>String LocalNotificationTip</summary>
			public const int LocalNotificationTip = 2131296394;
			
			/// <summary>String LoginProfileConfirmInformation</summary>
			public const int LoginProfileConfirmInformation = 2131296369;
			
			/// <summary>String LoginProfileGenreSelectInformation</summary>
			public const int LoginProfileGenreSelectInformation = 2131296370;
			
			/// <summary>String LORRIRIACompany</summary>
			public const int LORRIRIACompany = 2131296444;
			
			/// <summary>String MorbidityHistory</summary>
			public const int MorbidityHistory = 2131296414;
			
			/// <summary>String MultiLanguageHint</summary>
			public const int MultiLanguageHint = 2131296395;
			
			/// <summary>String NextAvailableVaccineTitle</summary>
			public const int NextAvailableVaccineTitle = 2131296412;
			
			/// <summary>String NextVaccineSchedule</summary>
			public const int NextVaccineSchedule = 2131296411;
			
			/// <summary>String NextVaccineScheduleTitle</summary>
			public const int NextVaccineScheduleTitle = 2131296410;
			
			/// <summary>String NoVaccineSelectedTitle</summary>
			public const int NoVaccineSelectedTitle = 2131296408;
			
			/// <summary>String NotificationOff</summary>
			public const int NotificationOff = 2131296387;
			
			/// <summary>String NotificationOn</summary>
			public const int NotificationOn = 2131296386;
			
			/// <summary>String NotificationSelect</summary>
			public const int NotificationSelect = 2131296381;
			
			/// <summary>String OK</summary>
			public const int OK = 2131296371;
			
			/// <summary>String PersonalInfo</summary>
			public const int PersonalInfo = 2131296445;
			
			/// <summary>String PersonalInfoProtect</summary>
			public const int PersonalInfoProtect = 2131296447;
			
			/// <summary>String PregnancyNotificationSelect</summary>
			public const int PregnancyNotificationSelect = 2131296383;
			
			/// <summary>String Rregulation</summary>
			public const int Rregulation = 2131296446;
			
			/// <summary>String SetPickerToday</summary>
			public const int SetPickerToday = 2131296422;
			
			/// <summary>String SkipRegisterPage</summary>
			public const int SkipRegisterPage = 2131296448;
			
			/// <summary>String ThreeDaysBeforeNotificationSelect</summary>
			public const int ThreeDaysBeforeNotificationSelect = 2131296390;
			
			/// <summary>String TodayNotificationSelect</summary>
			public const int TodayNotificationSelect = 2131296388;
			
			/// <summary>String TwitterAnnounceAlertMessage</summary>
			public const int TwitterAnnounceAlertMessage = 2131296451;
			
			/// <summary>String TxtAboutGASend</summary>
			public const int TxtAboutGASend = 2131296432;
			
			/// <summary>String TxtAboutGAStop</summary>
			public const int TxtAboutGAStop = 2131296439;
			
			/// <summary>String TxtGAPrivacyPolicy</summary>
			public const int TxtGAPrivacyPolicy = 2131296437;
			
			/// <summary>String TxtGASendTo</summary>
			public const int TxtGASendTo = 2131296435;
			
			/// <summary>String TxtGAWhenStop</summary>
			public const int TxtGAWhenStop = 2131296440;
			
			/// <summary>String VaccinationLegalAlertMessage</summary>
			public const int VaccinationLegalAlertMessage = 2131296441;
			
			/// <summary>String VaccineCompletionTip</summary>
			public const int VaccineCompletionTip = 2131296419;
			
			/// <summary>String VaccineHistory</summary>
			public const int VaccineHistory = 2131296413;
			
			/// <summary>String VaccineNotificationSelect</summary>
			public const int VaccineNotificationSelect = 2131296384;
			
			/// <summary>String VaccineScheduleDuedateErrorMessage</summary>
			public const int VaccineScheduleDuedateErrorMessage = 2131296442;
			
			/// <summary>String VaccineScheduleTip</summary>
			public const int VaccineScheduleTip = 2131296418;
			
			/// <summary>String VaccineSchedulerStart</summary>
			public const int VaccineSchedulerStart = 2131296417;
			
			/// <summary>String YesterdayNotificationSelect</summary>
			public const int YesterdayNotificationSelect = 2131296389;
			
			/// <summary>String abc_action_bar_home_description</summary>
			public const int abc_action_bar_home_description = 2131296300;
			
			/// <summary>String abc_action_bar_up_description</summary>
			public const int abc_action_bar_up_description = 2131296301;
			
			/// <summary>String abc_action_menu_overflow_description</summary>
			public const int abc_action_menu_overflow_description = 2131296302;
			
			/// <summary>String abc_action_mode_done</summary>
			public const int abc_action_mode_done = 2131296303;
			
			/// <summary>String abc_activity_chooser_view_see_all</summary>
			public const int abc_activity_chooser_view_see_all = 2131296304;
			
			/// <summary>String abc_activitychooserview_choose_application</summary>
			public const int abc_activitychooserview_choose_application = 2131296305;
			
			/// <summary>String abc_capital_off</summary>
			public const int abc_capital_off = 2131296306;
			
			/// <summary>String abc_capital_on</summary>
			public const int abc_capital_on = 2131296307;
			
			/// <summary>String abc_font_family_body_1_material</summary>
			public const int abc_font_family_body_1_material = 2131296328;
			
			/// <summary>String abc_font_family_body_2_material</summary>
			public const int abc_font_family_body_2_material = 2131296329;
			
			/// <summary>String abc_font_family_button_material</summary>
			public const int abc_font_family_button_material = 2131296330;
			
			/// <summary>String abc_font_family_caption_material</summary>
			public const int abc_font_family_caption_material = 2131296331;
			
			/// <summary>String abc_font_family_display_1_material</summary>
			public const int abc_font_family_display_1_material = 2131296332;
			
			/// <summary>String abc_font_family_display_2_material</summary>
			public const int abc_font_family_display_2_material = 2131296333;
			
			/// <summary>String abc_font_family_display_3_material</summary>
			public const int abc_font_family_display_3_material = 2131296334;
			
			/// <summary>String abc_font_family_display_4_material</summary>
			public const int abc_font_family_display_4_material = 2131296335;
			
			/// <summary>String abc_font_family_headline_material</summary>
			public const int abc_font_family_headline_material = 2131296336;
			
			/// <summary>String abc_font_family_menu_material</summary>
			public const int abc_font_family_menu_material = 2131296337;
			
			/// <summary>String abc_font_family_subhead_material</summary>
			public const int abc_font_family_subhead_material = 2131296338;
			
			/// <summary>String abc_font_family_title_material</summary>
			public const int abc_font_family_title_material = 2131296339;
			
			/// <summary>String abc_menu_alt_shortcut_label</summary>
			public const int abc_menu_alt_shortcut_label = 2131296308;
			
			/// <summary>String abc_menu_ctrl_shortcut_label</summary>
			public const int abc_menu_ctrl_shortcut_label = 2131296309;
			
			/// <summary>String abc_menu_delete_shortcut_label</summary>
			public const int abc_menu_delete_shortcut_label = 2131296310;
			
			/// <summary>String abc_menu_enter_shortcut_label</summary>
			public const int abc_menu_enter_shortcut_label = 2131296311;
			
			/// <summary>String abc_menu_function_shortcut_label</summary>
			public const int abc_menu_function_shortcut_label = 2131296312;
			
			/// <summary>String abc_menu_meta_shortcut_label</summary>
			public const int abc_menu_meta_shortcut_label = 2131296313;
			
			/// <summary>String abc_menu_shift_shortcut_label</summary>
			public const int abc_menu_shift_shortcut_label = 2131296314;
			
			/// <summary>String abc_menu_space_shortcut_label</summary>
			public const int abc_menu_space_shortcut_label = 2131296315;
			
			/// <summary>String abc_menu_sym_shortcut_label</summary>
			public const int abc_menu_sym_shortcut_label = 2131296316;
			
			/// <summary>String abc_prepend_shortcut_label</summary>
			public const int abc_prepend_shortcut_label = 2131296317;
			
			/// <summary>String abc_search_hint</summary>
			public const int abc_search_hint = 2131296318;
			
			/// <summary>String abc_searchview_description_clear</summary>
			public const int abc_searchview_description_clear = 2131296319;
			
			/// <summary>String abc_searchview_description_query</summary>
			public const int abc_searchview_description_query = 2131296320;
			
			/// <summary>String abc_searchview_description_search</summary>
			public const int abc_searchview_description_search = 2131296321;
			
			/// <summary>String abc_searchview_description_submit</summary>
			public const int abc_searchview_description_submit = 2131296322;
			
			/// <summary>String abc_searchview_description_voice</summary>
			public const int abc_searchview_description_voice = 2131296323;
			
			/// <summary>String abc_shareactionprovider_share_with</summary>
			public const int abc_shareactionprovider_share_with = 2131296324;
			
			/// <summary>String abc_shareactionprovider_share_with_application</summary>
			public const int abc_shareactionprovider_share_with_application = 2131296325;
			
			/// <summary>String abc_toolbar_collapse_description</summary>
			public const int abc_toolbar_collapse_description = 2131296326;
			
			/// <summary>String addNewScheduleButtonTitle</summary>
			public const int addNewScheduleButtonTitle = 2131296373;
			
			/// <summary>String app_name</summary>
			public const int app_name = 2131296298;
			
			/// <summary>String appbar_scrolling_view_behavior</summary>
			public const int appbar_scrolling_view_behavior = 2131296340;
			
			/// <summary>String bottom_sheet_behavior</summary>
			public const int bottom_sheet_behavior = 2131296341;
			
			/// <summary>String character_counter_content_description</summary>
			public const int character_counter_content_description = 2131296342;
			
			/// <summary>String character_counter_pattern</summary>
			public const int character_counter_pattern = 2131296343;
			
			/// <summary>String childBirthInfo</summary>
			public const int childBirthInfo = 2131296377;
			
			/// <summary>String clearDataButtonTitle</summary>
			public const int clearDataButtonTitle = 2131296393;
			
			/// <summary>String close</summary>
			public const int close = 2131296450;
			
			/// <summary>String com_facebook_device_auth_instructions</summary>
			public const int com_facebook_device_auth_instructions = 2131296275;
			
			/// <summary>String com_facebook_image_download_unknown_error</summary>
			public const int com_facebook_image_download_unknown_error = 2131296276;
			
			/// <summary>String com_facebook_internet_permission_error_message</summary>
			public const int com_facebook_internet_permission_error_message = 2131296277;
			
			/// <summary>String com_facebook_internet_permission_error_title</summary>
			public const int com_facebook_internet_permission_error_title = 2131296278;
			
			/// <summary>String com_facebook_like_button_liked</summary>
			public const int com_facebook_like_button_liked = 2131296279;
			
			/// <summary>String com_facebook_like_button_not_liked</summary>
			public const int com_facebook_like_button_not_liked = 2131296280;
			
			/// <summary>String com_facebook_loading</summary>
			public const int com_facebook_loading = 2131296281;
			
			/// <summary>String com_facebook_loginview_cancel_action</summary>
			public const int com_facebook_loginview_cancel_action = 2131296282;
			
			/// <summary>String com_facebook_loginview_log_in_button</summary>
			public const int com_facebook_loginview_log_in_button = 2131296283;
			
			/// <summary>String com_facebook_loginview_log_in_button_continue</summary>
			public const int com_facebook_loginview_log_in_button_continue = 2131296284;
			
			/// <summary>String com_facebook_loginview_log_in_button_long</summary>
			public const int com_facebook_loginview_log_in_button_long = 2131296285;
			
			/// <summary>String com_facebook_loginview_log_out_action</summary>
			public const int com_facebook_loginview_log_out_action = 2131296286;
			
			/// <summary>String com_facebook_loginview_log_out_button</summary>
			public const int com_facebook_loginview_log_out_button = 2131296287;
			
			/// <summary>String com_facebook_loginview_logged_in_as</summary>
			public const int com_facebook_loginview_logged_in_as = 2131296288;
			
			/// <summary>String com_facebook_loginview_logged_in_using_facebook</summary>
			public const int com_facebook_loginview_logged_in_using_facebook = 2131296289;
			
			/// <summary>String com_facebook_send_button_text</summary>
			public const int com_facebook_send_button_text = 2131296290;
			
			/// <summary>String com_facebook_share_button_text</summary>
			public const int com_facebook_share_button_text = 2131296291;
			
			/// <summary>String com_facebook_smart_device_instructions</summary>
			public const int com_facebook_smart_device_instructions = 2131296292;
			
			/// <summary>String com_facebook_smart_device_instructions_or</summary>
			public const int com_facebook_smart_device_instructions_or = 2131296293;
			
			/// <summary>String com_facebook_smart_login_confirmation_cancel</summary>
			public const int com_facebook_smart_login_confirmation_cancel = 2131296294;
			
			/// <summary>String com_facebook_smart_login_confirmation_continue_as</summary>
			public const int com_facebook_smart_login_confirmation_continue_as = 2131296295;
			
			/// <summary>String com_facebook_smart_login_confirmation_title</summary>
			public const int com_facebook_smart_login_confirmation_title = 2131296296;
			
			/// <summary>String com_facebook_tooltip_default</summary>
			public const int com_facebook_tooltip_default = 2131296297;
			
			/// <summary>String common_google_play_services_enable_button</summary>
			public const int common_google_play_services_enable_button = 2131296257;
			
			/// <summary>String common_google_play_services_enable_text</summary>
			public const int common_google_play_services_enable_text = 2131296258;
			
			/// <summary>String common_google_play_services_enable_title</summary>
			public const int common_google_play_services_enable_title = 2131296259;
			
			/// <summary>String common_google_play_services_install_button</summary>
			public const int common_google_play_services_install_button = 2131296260;
			
			/// <summary>String common_google_play_services_install_text</summary>
			public const int common_google_play_services_install_text = 2131296261;
			
			/// <summary>String common_google_play_services_install_title</summary>
			public const int common_google_play_services_install_title = 2131296262;
			
			/// <summary>String common_google_play_services_notification_channel_name</summary>
			public const int common_google_play_services_notification_channel_name = 2131296263;
			
			/// <summary>String common_google_play_services_notification_ticker</summary>
			public const int common_google_play_services_notification_ticker = 2131296264;
			
			/// <summary>String common_google_play_services_unknown_issue</summary>
			public const int common_google_play_services_unknown_issue = 2131296256;
			
			/// <summary>String common_google_play_services_unsupported_text</summary>
			public const int common_google_play_services_unsupported_text = 2131296265;
			
			/// <summary>String common_google_play_services_update_button</summary>
			public const int common_google_play_services_update_button = 2131296266;
			
			/// <summary>String common_google_play_services_update_text</summary>
			public const int common_google_play_services_update_text = 2131296267;
			
			/// <summary>String common_google_play_services_update_title</summary>
			public const int common_google_play_services_update_title = 2131296268;
			
			/// <summary>String common_google_play_services_updating_text</summary>
			public const int common_google_play_services_updating_text = 2131296269;
			
			/// <summary>String common_google_play_services_wear_update_text</summary>
			public const int common_google_play_services_wear_update_text = 2131296270;
			
			/// <summary>String common_open_on_phone</summary>
			public const int common_open_on_phone = 2131296271;
			
			/// <summary>String common_signin_button_text</summary>
			public const int common_signin_button_text = 2131296272;
			
			/// <summary>String common_signin_button_text_long</summary>
			public const int common_signin_button_text_long = 2131296273;
			
			/// <summary>String default_web_client_id</summary>
			public const int default_web_client_id = 2131296454;
			
			/// <summary>String fab_scroll_shrink_grow_autohide_behavior</summary>
			public const int fab_scroll_shrink_grow_autohide_behavior = 2131296354;
			
			/// <summary>String fab_transformation_scrim_behavior</summary>
			public const int fab_transformation_scrim_behavior = 2131296344;
			
			/// <summary>String fab_transformation_sheet_behavior</summary>
			public const int fab_transformation_sheet_behavior = 2131296345;
			
			/// <summary>String facebook_app_id</summary>
			public const int facebook_app_id = 2131296460;
			
			/// <summary>String fb_login_protocol_scheme</summary>
			public const int fb_login_protocol_scheme = 2131296461;
			
			/// <summary>String fcm_fallback_notification_channel_label</summary>
			public const int fcm_fallback_notification_channel_label = 2131296274;
			
			/// <summary>String firebase_database_url</summary>
			public const int firebase_database_url = 2131296455;
			
			/// <summary>String gcm_defaultSenderId</summary>
			public const int gcm_defaultSenderId = 2131296452;
			
			/// <summary>String google_api_key</summary>
			public const int google_api_key = 2131296456;
			
			/// <summary>String google_app_id</summary>
			public const int google_app_id = 2131296453;
			
			/// <summary>String google_crash_reporting_api_key</summary>
			public const int google_crash_reporting_api_key = 2131296457;
			
			/// <summary>String google_storage_bucket</summary>
			public const int google_storage_bucket = 2131296458;
			
			/// <summary>String hide_bottom_view_on_scroll_behavior</summary>
			public const int hide_bottom_view_on_scroll_behavior = 2131296346;
			
			/// <summary>String ifBornTapHereMessage</summary>
			public const int ifBornTapHereMessage = 2131296376;
			
			/// <summary>String legendChildHealthCare</summary>
			public const int legendChildHealthCare = 2131296403;
			
			/// <summary>String legendEvent</summary>
			public const int legendEvent = 2131296404;
			
			/// <summary>String legendMemo</summary>
			public const int legendMemo = 2131296406;
			
			/// <summary>String legendMemoTitle</summary>
			public const int legendMemoTitle = 2131296405;
			
			/// <summary>String legendPregnancyDiagnosis</summary>
			public const int legendPregnancyDiagnosis = 2131296402;
			
			/// <summary>String legendRecordTitle</summary>
			public const int legendRecordTitle = 2131296400;
			
			/// <summary>String legendSchedule</summary>
			public const int legendSchedule = 2131296401;
			
			/// <summary>String legendTitle</summary>
			public const int legendTitle = 2131296399;
			
			/// <summary>String library_name</summary>
			public const int library_name = 2131296356;
			
			/// <summary>String loginGuide</summary>
			public const int loginGuide = 2131296407;
			
			/// <summary>String mtrl_chip_close_icon_content_description</summary>
			public const int mtrl_chip_close_icon_content_description = 2131296347;
			
			/// <summary>String open</summary>
			public const int open = 2131296449;
			
			/// <summary>String password_toggle_content_description</summary>
			public const int password_toggle_content_description = 2131296348;
			
			/// <summary>String path_password_eye</summary>
			public const int path_password_eye = 2131296349;
			
			/// <summary>String path_password_eye_mask_strike_through</summary>
			public const int path_password_eye_mask_strike_through = 2131296350;
			
			/// <summary>String path_password_eye_mask_visible</summary>
			public const int path_password_eye_mask_visible = 2131296351;
			
			/// <summary>String path_password_strike_through</summary>
			public const int path_password_strike_through = 2131296352;
			
			/// <summary>String project_id</summary>
			public const int project_id = 2131296459;
			
			/// <summary>String pushDateTip</summary>
			public const int pushDateTip = 2131296379;
			
			/// <summary>String pushSettingTip</summary>
			public const int pushSettingTip = 2131296378;
			
			/// <summary>String pushTimeTip</summary>
			public const int pushTimeTip = 2131296380;
			
			/// <summary>String radioLabelCalendar</summary>
			public const int radioLabelCalendar = 2131296396;
			
			/// <summary>String radioLabelEvent</summary>
			public const int radioLabelEvent = 2131296398;
			
			/// <summary>String radioLabelVaccine</summary>
			public const int radioLabelVaccine = 2131296397;
			
			/// <summary>String returnButtonTitle</summary>
			public const int returnButtonTitle = 2131296372;
			
			/// <summary>String search_menu_title</summary>
			public const int search_menu_title = 2131296327;
			
			/// <summary>String settingButtonTitle</summary>
			public const int settingButtonTitle = 2131296375;
			
			/// <summary>String status_bar_notification_info_overflow</summary>
			public const int status_bar_notification_info_overflow = 2131296353;
			
			/// <summary>String title_activity_webview</summary>
			public const int title_activity_webview = 2131296299;
			
			/// <summary>String view_scroll_translation_autohide_behavior</summary>
			public const int view_scroll_translation_autohide_behavior = 2131296355;
			
			/// <summary>String FailedToAuthenticateOnThisDevice</summary>
			public const int FailedToAuthenticateOnThisDevice = 2131296462;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}

#pragma warning restore 1591
