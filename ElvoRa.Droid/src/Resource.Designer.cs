#pragma warning disable 1591

namespace ElvoRa.Droid
{
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		
		public partial class Drawable
		{
			
			public const int abc_ab_share_pack_mtrl_alpha = 2131165190;
			
			public const int abc_action_bar_item_background_material = 2131165191;
			
			public const int abc_btn_borderless_material = 2131165192;
			
			public const int abc_btn_check_material = 2131165193;
			
			public const int abc_btn_check_to_on_mtrl_000 = 2131165194;
			
			public const int abc_btn_check_to_on_mtrl_015 = 2131165195;
			
			public const int abc_btn_colored_material = 2131165196;
			
			public const int abc_btn_default_mtrl_shape = 2131165197;
			
			public const int abc_btn_radio_material = 2131165198;
			
			public const int abc_btn_radio_to_on_mtrl_000 = 2131165199;
			
			public const int abc_btn_radio_to_on_mtrl_015 = 2131165200;
			
			public const int abc_btn_switch_to_on_mtrl_00001 = 2131165201;
			
			public const int abc_btn_switch_to_on_mtrl_00012 = 2131165202;
			
			public const int abc_cab_background_internal_bg = 2131165203;
			
			public const int abc_cab_background_top_material = 2131165204;
			
			public const int abc_cab_background_top_mtrl_alpha = 2131165205;
			
			public const int abc_control_background_material = 2131165206;
			
			public const int abc_dialog_material_background = 2131165207;
			
			public const int abc_edit_text_material = 2131165208;
			
			public const int abc_ic_ab_back_material = 2131165209;
			
			public const int abc_ic_arrow_drop_right_black_24dp = 2131165210;
			
			public const int abc_ic_clear_material = 2131165211;
			
			public const int abc_ic_commit_search_api_mtrl_alpha = 2131165212;
			
			public const int abc_ic_go_search_api_material = 2131165213;
			
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131165214;
			
			public const int abc_ic_menu_cut_mtrl_alpha = 2131165215;
			
			public const int abc_ic_menu_overflow_material = 2131165216;
			
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131165217;
			
			public const int abc_ic_menu_selectall_mtrl_alpha = 2131165218;
			
			public const int abc_ic_menu_share_mtrl_alpha = 2131165219;
			
			public const int abc_ic_search_api_material = 2131165220;
			
			public const int abc_ic_star_black_16dp = 2131165221;
			
			public const int abc_ic_star_black_36dp = 2131165222;
			
			public const int abc_ic_star_black_48dp = 2131165223;
			
			public const int abc_ic_star_half_black_16dp = 2131165224;
			
			public const int abc_ic_star_half_black_36dp = 2131165225;
			
			public const int abc_ic_star_half_black_48dp = 2131165226;
			
			public const int abc_ic_voice_search_api_material = 2131165227;
			
			public const int abc_item_background_holo_dark = 2131165228;
			
			public const int abc_item_background_holo_light = 2131165229;
			
			public const int abc_list_divider_mtrl_alpha = 2131165230;
			
			public const int abc_list_focused_holo = 2131165231;
			
			public const int abc_list_longpressed_holo = 2131165232;
			
			public const int abc_list_pressed_holo_dark = 2131165233;
			
			public const int abc_list_pressed_holo_light = 2131165234;
			
			public const int abc_list_selector_background_transition_holo_dark = 2131165235;
			
			public const int abc_list_selector_background_transition_holo_light = 2131165236;
			
			public const int abc_list_selector_disabled_holo_dark = 2131165237;
			
			public const int abc_list_selector_disabled_holo_light = 2131165238;
			
			public const int abc_list_selector_holo_dark = 2131165239;
			
			public const int abc_list_selector_holo_light = 2131165240;
			
			public const int abc_menu_hardkey_panel_mtrl_mult = 2131165241;
			
			public const int abc_popup_background_mtrl_mult = 2131165242;
			
			public const int abc_ratingbar_indicator_material = 2131165243;
			
			public const int abc_ratingbar_material = 2131165244;
			
			public const int abc_ratingbar_small_material = 2131165245;
			
			public const int abc_scrubber_control_off_mtrl_alpha = 2131165246;
			
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131165247;
			
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131165248;
			
			public const int abc_scrubber_primary_mtrl_alpha = 2131165249;
			
			public const int abc_scrubber_track_mtrl_alpha = 2131165250;
			
			public const int abc_seekbar_thumb_material = 2131165251;
			
			public const int abc_seekbar_tick_mark_material = 2131165252;
			
			public const int abc_seekbar_track_material = 2131165253;
			
			public const int abc_spinner_mtrl_am_alpha = 2131165254;
			
			public const int abc_spinner_textfield_background_material = 2131165255;
			
			public const int abc_switch_thumb_material = 2131165256;
			
			public const int abc_switch_track_mtrl_alpha = 2131165257;
			
			public const int abc_tab_indicator_material = 2131165258;
			
			public const int abc_tab_indicator_mtrl_alpha = 2131165259;
			
			public const int abc_text_cursor_material = 2131165260;
			
			public const int abc_text_select_handle_left_mtrl_dark = 2131165261;
			
			public const int abc_text_select_handle_left_mtrl_light = 2131165262;
			
			public const int abc_text_select_handle_middle_mtrl_dark = 2131165263;
			
			public const int abc_text_select_handle_middle_mtrl_light = 2131165264;
			
			public const int abc_text_select_handle_right_mtrl_dark = 2131165265;
			
			public const int abc_text_select_handle_right_mtrl_light = 2131165266;
			
			public const int abc_textfield_activated_mtrl_alpha = 2131165267;
			
			public const int abc_textfield_default_mtrl_alpha = 2131165268;
			
			public const int abc_textfield_search_activated_mtrl_alpha = 2131165269;
			
			public const int abc_textfield_search_default_mtrl_alpha = 2131165270;
			
			public const int abc_textfield_search_material = 2131165271;
			
			public const int abc_vector_test = 2131165272;
			
			public const int actionbar_back_indicator = 2131165273;
			
			public const int all_contents_close_xxhdpi = 2131165274;
			
			public const int all_contents_open_xxhdpi = 2131165275;
			
			public const int app_bar_xxhdpi = 2131165276;
			
			public const int arrow_down_xxhdpi = 2131165277;
			
			public const int arrow_left_tutorial_xxhdpi = 2131165278;
			
			public const int arrow_right = 2131165279;
			
			public const int arrow_right_gray_s_xxhdpi = 2131165280;
			
			public const int arrow_right_gray_xxhdpi = 2131165281;
			
			public const int arrow_right_pink_xxhdpi = 2131165282;
			
			public const int arrow_right_s_blue_xxhdpi = 2131165283;
			
			public const int arrow_right_s_green_xxhdpi = 2131165284;
			
			public const int arrow_right_s_orange_xxhdpi = 2131165285;
			
			public const int arrow_right_s_pink_xxhdpi = 2131165286;
			
			public const int arrow_right_s_red_xxhdpi = 2131165287;
			
			public const int arrow_right_s_xxhdpi = 2131165288;
			
			public const int arrow_right_tutorial_xxhdpi = 2131165289;
			
			public const int arrow_right_white_xxhdpi = 2131165290;
			
			public const int arrow_right_xxhdpi = 2131165291;
			
			public const int arrow_xxhdpi = 2131165292;
			
			public const int arrowRight = 2131165293;
			
			public const int avd_hide_password = 2131165294;
			
			public const int avd_show_password = 2131165295;
			
			public const int bodyweight_xxhdpi = 2131165296;
			
			public const int book = 2131165297;
			
			public const int book_s_xxhdpi = 2131165298;
			
			public const int btn_back2_tap_xxhdpi = 2131165299;
			
			public const int btn_back2_xxhdpi = 2131165300;
			
			public const int btn_back_xxhdpi = 2131165301;
			
			public const int btn_boy_tap_xxhdpi = 2131165302;
			
			public const int btn_boy_xxhdpi = 2131165303;
			
			public const int btn_calendar_edit_tap_xxhdpi = 2131165304;
			
			public const int btn_calendar_edit_xxhdpi = 2131165305;
			
			public const int btn_calendar_input_tap_xxhdpi = 2131165306;
			
			public const int btn_calendar_input_xxhdpi = 2131165307;
			
			public const int btn_calendar_Inputtingp_tap_xxhdpi = 2131165308;
			
			public const int btn_calendar_Inputtingp_xxhdpi = 2131165309;
			
			public const int btn_calendar_ok_tap_xxhdpi = 2131165310;
			
			public const int btn_calendar_ok_xxhdpi = 2131165311;
			
			public const int btn_calender_login_tap_xxhdpi = 2131165312;
			
			public const int btn_calender_login_xxhdpi = 2131165313;
			
			public const int btn_cancel_tap_xxhdpi = 2131165314;
			
			public const int btn_cancel_xxhdpi = 2131165315;
			
			public const int btn_close_background = 2131165316;
			
			public const int btn_close_tap_xxhdpi = 2131165317;
			
			public const int btn_close_xxhdpi = 2131165318;
			
			public const int btn_confirmation_disabled_xxhdpi = 2131165319;
			
			public const int btn_confirmation_tap_xxhdpi = 2131165320;
			
			public const int btn_confirmation_xxhdpi = 2131165321;
			
			public const int btn_facebook_background = 2131165322;
			
			public const int btn_girl_tap_xxhdpi = 2131165323;
			
			public const int btn_girl_xxhdpi = 2131165324;
			
			public const int btn_gmail_background = 2131165325;
			
			public const int btn_hamburger_xxhdpi = 2131165326;
			
			public const int btn_idlink_background = 2131165327;
			
			public const int btn_infant_bg_tap_xxhdpi = 2131165328;
			
			public const int btn_infant_bg_xxhdpi = 2131165329;
			
			public const int btn_inoculated_tap_xxhdpi = 2131165330;
			
			public const int btn_inoculated_xxhdpi = 2131165331;
			
			public const int btn_line_background = 2131165332;
			
			public const int btn_lnlnid_background = 2131165333;
			
			public const int btn_mail_background = 2131165334;
			
			public const int btn_microsoft_uid_background = 2131165335;
			
			public const int btn_next02_disabled_xxhdpi = 2131165336;
			
			public const int btn_next02_tap_xxhdpi = 2131165337;
			
			public const int btn_next02_xxhdpi = 2131165338;
			
			public const int btn_NEXT_xxhdpi = 2131165339;
			
			public const int btn_ok_tap_xxhdpi = 2131165340;
			
			public const int btn_ok_xxhdpi = 2131165341;
			
			public const int btn_popup_close_xxhdpi = 2131165342;
			
			public const int btn_pregnancyrecord_tap_xxhdpi = 2131165343;
			
			public const int btn_pregnancyrecord_xxhdpi = 2131165344;
			
			public const int btn_PREV_xxhdpi = 2131165345;
			
			public const int btn_return_tap_xxhdpi = 2131165346;
			
			public const int btn_return_xxhdpi = 2131165347;
			
			public const int btn_twitter_background = 2131165348;
			
			public const int btn_vaccination_apcancel_tap_xxhdpi = 2131165349;
			
			public const int btn_vaccination_apcancel_xxhdpi = 2131165350;
			
			public const int btn_vaccination_appoint_tap_xxhdpi = 2131165351;
			
			public const int btn_vaccination_appoint_xxhdpi = 2131165352;
			
			public const int btn_vaccination_default_tap_xxhdpi = 2131165353;
			
			public const int btn_vaccination_default_xxhdpi = 2131165354;
			
			public const int btn_vaccination_past_tap_xxhdpi = 2131165355;
			
			public const int btn_vaccination_past_xxhdpi = 2131165356;
			
			public const int btn_vaccination_will_tap_xxhdpi = 2131165357;
			
			public const int btn_vaccination_will_xxhdpi = 2131165358;
			
			public const int btn_vaccinationchange2_tap_xxhdpi = 2131165359;
			
			public const int btn_vaccinationchange2_xxhdpi = 2131165360;
			
			public const int btn_vaccinationchange_tap_xxhdpi = 2131165361;
			
			public const int btn_vaccinationchange_xxhdpi = 2131165362;
			
			public const int btn_vaccinationdoctor_tap_xxhdpi = 2131165363;
			
			public const int btn_vaccinationdoctor_xxhdpi = 2131165364;
			
			public const int btn_vaccinationdone_tap_xxhdpi = 2131165365;
			
			public const int btn_vaccinationdone_xxhdpi = 2131165366;
			
			public const int btn_vaccinationedit_tap_xxhdpi = 2131165367;
			
			public const int btn_vaccinationedit_xxhdpi = 2131165368;
			
			public const int btn_vaccinationinput_tap_xxhdpi = 2131165369;
			
			public const int btn_vaccinationinput_xxhdpi = 2131165370;
			
			public const int btn_vaccinationlist_tap_xxhdpi = 2131165371;
			
			public const int btn_vaccinationlist_xxhdpi = 2131165372;
			
			public const int btn_vaccinationstart_tap_xxhdpi = 2131165373;
			
			public const int btn_vaccinationstart_xxhdpi = 2131165374;
			
			public const int btn_webview_close_xxhdpi = 2131165375;
			
			public const int ButtonTextColorSelector = 2131165376;
			
			public const int calender = 2131165377;
			
			public const int checkbox_on = 2131165378;
			
			public const int checkbox_on_xxhdpi = 2131165379;
			
			public const int checkbox_xxhdpi = 2131165380;
			
			public const int CheckBoxBackground = 2131165381;
			
			public const int CityNewsPointCircleBackground = 2131165382;
			
			public const int close_icon_xxhdpi = 2131165383;
			
			public const int CloseImgButtonBackground = 2131165384;
			
			public const int com_facebook_auth_dialog_background = 2131165385;
			
			public const int com_facebook_auth_dialog_cancel_background = 2131165386;
			
			public const int com_facebook_auth_dialog_header_background = 2131165387;
			
			public const int com_facebook_button_background = 2131165388;
			
			public const int com_facebook_button_icon = 2131165389;
			
			public const int com_facebook_button_icon_blue = 2131165390;
			
			public const int com_facebook_button_icon_white = 2131165391;
			
			public const int com_facebook_button_like_background = 2131165392;
			
			public const int com_facebook_button_like_icon_selected = 2131165393;
			
			public const int com_facebook_button_login_background = 2131165394;
			
			public const int com_facebook_button_login_logo = 2131165395;
			
			public const int com_facebook_button_login_silver_background = 2131165396;
			
			public const int com_facebook_close = 2131165397;
			
			public const int com_facebook_favicon_blue = 2131165398;
			
			public const int com_facebook_profile_picture_blank_portrait = 2131165399;
			
			public const int com_facebook_profile_picture_blank_square = 2131165400;
			
			public const int com_facebook_tooltip_black_background = 2131165401;
			
			public const int com_facebook_tooltip_black_bottomnub = 2131165402;
			
			public const int com_facebook_tooltip_black_topnub = 2131165403;
			
			public const int com_facebook_tooltip_black_xout = 2131165404;
			
			public const int com_facebook_tooltip_blue_background = 2131165405;
			
			public const int com_facebook_tooltip_blue_bottomnub = 2131165406;
			
			public const int com_facebook_tooltip_blue_topnub = 2131165407;
			
			public const int com_facebook_tooltip_blue_xout = 2131165408;
			
			public const int common_full_open_on_phone = 2131165409;
			
			public const int common_google_signin_btn_icon_dark = 2131165410;
			
			public const int common_google_signin_btn_icon_dark_focused = 2131165411;
			
			public const int common_google_signin_btn_icon_dark_normal = 2131165412;
			
			public const int common_google_signin_btn_icon_dark_normal_background = 2131165413;
			
			public const int common_google_signin_btn_icon_disabled = 2131165414;
			
			public const int common_google_signin_btn_icon_light = 2131165415;
			
			public const int common_google_signin_btn_icon_light_focused = 2131165416;
			
			public const int common_google_signin_btn_icon_light_normal = 2131165417;
			
			public const int common_google_signin_btn_icon_light_normal_background = 2131165418;
			
			public const int common_google_signin_btn_text_dark = 2131165419;
			
			public const int common_google_signin_btn_text_dark_focused = 2131165420;
			
			public const int common_google_signin_btn_text_dark_normal = 2131165421;
			
			public const int common_google_signin_btn_text_dark_normal_background = 2131165422;
			
			public const int common_google_signin_btn_text_disabled = 2131165423;
			
			public const int common_google_signin_btn_text_light = 2131165424;
			
			public const int common_google_signin_btn_text_light_focused = 2131165425;
			
			public const int common_google_signin_btn_text_light_normal = 2131165426;
			
			public const int common_google_signin_btn_text_light_normal_background = 2131165427;
			
			public const int ConfirmButtonBackground = 2131165428;
			
			public const int DailySchedulerChangeButtonBackground = 2131165429;
			
			public const int DatasyncBarAnimation = 2131165430;
			
			public const int dekitayo_xxhdpi = 2131165431;
			
			public const int design_bottom_navigation_item_background = 2131165432;
			
			public const int design_fab_background = 2131165433;
			
			public const int design_ic_visibility = 2131165434;
			
			public const int design_ic_visibility_off = 2131165435;
			
			public const int design_password_eye = 2131165436;
			
			public const int design_snackbar_background = 2131165437;
			
			public const int DialogCloseButtonBackground = 2131165438;
			
			public const int DottedLineBackground = 2131165439;
			
			public const int emergency = 2131165440;
			
			public const int event_s_xxhdpi = 2131165441;
			
			public const int flag_xxhdpi = 2131165442;
			
			public const int ixvalix = 2131165443;
			
			public const int GenderBoyButtonBackground_ThreeButton = 2131165444;
			
			public const int GenderBoyButtonBackground_TwoButton = 2131165445;
			
			public const int GenderGirlButtonBackground = 2131165446;
			
			public const int GenderLinearLayoutBackground = 2131165447;
			
			public const int GenderNeturalButtonBackground = 2131165448;
			
			public const int GenderTextSelector = 2131165449;
			
			public const int googleg_disabled_color_18 = 2131165450;
			
			public const int googleg_standard_color_18 = 2131165451;
			
			public const int graph_xxhdpi = 2131165452;
			
			public const int growth_xxhdpi = 2131165453;
			
			public const int header_logo_xxhdpi = 2131165454;
			
			public const int health_s_xxhdpi = 2131165455;
			
			public const int health_xxhdpi = 2131165456;
			
			public const int wellabex = 2131165457;
			
			public const int home = 2131165458;
			
			public const int HomeViewChildListItemChildSelectedBackground = 2131165459;
			
			public const int HomeViewChildListItemFetusSelectedBackground = 2131165460;
			
			public const int HomeViewChildListItemSelector = 2131165461;
			
			public const int HomeViewChildNameButtonSelector = 2131165462;
			
			public const int HomeViewChildNameTextSelector = 2131165463;
			
			public const int HomeViewNoticeBarSelector = 2131165464;
			
			public const int HomeViewRoundedCornerGrayStrokeBackground = 2131165465;
			
			public const int HomeViewUsefulInfoBackground = 2131165466;
			
			public const int hospital = 2131165467;
			
			public const int hospital_s_xxhdpi = 2131165468;
			
			public const int ic_arrow_back = 2131165469;
			
			public const int ic_launcher = 2131165470;
			
			public const int ico_01_l_blue_xxhdpi = 2131165471;
			
			public const int ico_01_ll_blue_on_xxhdpi = 2131165472;
			
			public const int ico_01_ll_blue_xxhdpi = 2131165473;
			
			public const int ico_01_s_on_xxhdpi = 2131165474;
			
			public const int ico_01_s_xxhdpi = 2131165475;
			
			public const int ico_02_l_blue_xxhdpi = 2131165476;
			
			public const int ico_02_ll_blue_on_xxhdpi = 2131165477;
			
			public const int ico_02_ll_blue_xxhdpi = 2131165478;
			
			public const int ico_02_s_on_xxhdpi = 2131165479;
			
			public const int ico_02_s_xxhdpi = 2131165480;
			
			public const int ico_03_l_blue_xxhdpi = 2131165481;
			
			public const int ico_03_ll_blue_on_xxhdpi = 2131165482;
			
			public const int ico_03_ll_blue_xxhdpi = 2131165483;
			
			public const int ico_03_s_on_xxhdpi = 2131165484;
			
			public const int ico_03_s_xxhdpi = 2131165485;
			
			public const int ico_04_l_blue_xxhdpi = 2131165486;
			
			public const int ico_04_ll_blue_on_xxhdpi = 2131165487;
			
			public const int ico_04_ll_blue_xxhdpi = 2131165488;
			
			public const int ico_04_s_on_xxhdpi = 2131165489;
			
			public const int ico_04_s_xxhdpi = 2131165490;
			
			public const int ico_05_l_blue_xxhdpi = 2131165491;
			
			public const int ico_05_ll_blue_on_xxhdpi = 2131165492;
			
			public const int ico_05_ll_blue_xxhdpi = 2131165493;
			
			public const int ico_05_s_on_xxhdpi = 2131165494;
			
			public const int ico_05_s_xxhdpi = 2131165495;
			
			public const int ico_boy_l_xxhdpi = 2131165496;
			
			public const int ico_boy_s_on_xxhdpi = 2131165497;
			
			public const int ico_boy_s_xxhdpi = 2131165498;
			
			public const int ico_boy_selectview = 2131165499;
			
			public const int ico_boy_xxhdpi = 2131165500;
			
			public const int ico_done_s_xxhdpi = 2131165501;
			
			public const int ico_event_popup_xxhdpi = 2131165502;
			
			public const int ico_event_s_xxhdpi = 2131165503;
			
			public const int ico_female_xxhdpi = 2131165504;
			
			public const int ico_fetus_l_xxhdpi = 2131165505;
			
			public const int ico_fetus_s_on_xxhdpi = 2131165506;
			
			public const int ico_fetus_s_xxhdpi = 2131165507;
			
			public const int ico_fetus_selectview = 2131165508;
			
			public const int ico_fetus_xxhdpi = 2131165509;
			
			public const int ico_girl__xxhdpi = 2131165510;
			
			public const int ico_girl_l_xxhdpi = 2131165511;
			
			public const int ico_girl_s_on_xxhdpi = 2131165512;
			
			public const int ico_girl_s_xxhdpi = 2131165513;
			
			public const int ico_guide_s_xxhdpi = 2131165514;
			
			public const int ico_guide_txt_xxhdpi = 2131165515;
			
			public const int ico_health_s_xxhdpi = 2131165516;
			
			public const int ico_healthnurse = 2131165517;
			
			public const int ico_infant_boy_xxhdpi = 2131165518;
			
			public const int ico_infant_girl_xxhdpi = 2131165519;
			
			public const int ico_injection_popup_xxhdpi = 2131165520;
			
			public const int ico_input_l_xxhdpi = 2131165521;
			
			public const int ico_kenshin_popup_xxhdpi = 2131165522;
			
			public const int ico_nosetting_l_xxhdpi = 2131165523;
			
			public const int ico_nosetting_s_on_xxhdpi = 2131165524;
			
			public const int ico_nosetting_s_xxhdpi = 2131165525;
			
			public const int ico_option_xxhdpi = 2131165526;
			
			public const int ico_pen_popup_xxhdpi = 2131165527;
			
			public const int ico_period_xxhdpi = 2131165528;
			
			public const int ico_pregnancydiagnosis_popup_xxhdpi = 2131165529;
			
			public const int ico_recommend_l_xxhdpi = 2131165530;
			
			public const int ico_record_xxhdpi = 2131165531;
			
			public const int ico_routine_xxhdpi = 2131165532;
			
			public const int ico_will_1_xxhdpi = 2131165533;
			
			public const int ico_will_2_xxhdpi = 2131165534;
			
			public const int ico_will_s_xxhdpi = 2131165535;
			
			public const int icon = 2131165536;
			
			public const int icon_advice_popup_blue_xxhdpi = 2131165537;
			
			public const int icon_advice_popup_geen_xxhdpi = 2131165538;
			
			public const int icon_advice_popup_img_xxhdpi = 2131165539;
			
			public const int icon_advice_popup_orange_xxhdpi = 2131165540;
			
			public const int icon_advice_popup_pink_xxhdpi = 2131165541;
			
			public const int icon_advice_popup_red_xxhdpi = 2131165542;
			
			public const int icon_advice_popup_xxhdpi = 2131165543;
			
			public const int icon_myplan_blue_xxhdpi = 2131165544;
			
			public const int icon_qa_blue_xxhdpi = 2131165545;
			
			public const int icon_qa_green_xxhdpi = 2131165546;
			
			public const int icon_qa_orange_xxhdpi = 2131165547;
			
			public const int icon_qa_pink_xxhdpi = 2131165548;
			
			public const int icon_qa_red_xxhdpi = 2131165549;
			
			public const int icon_qa_xxhdpi = 2131165550;
			
			public const int img_info_fetus_xxhdpi = 2131165551;
			
			public const int img_info_infant_xxhdpi = 2131165552;
			
			public const int img_info_nologin_xxhdpi = 2131165553;
			
			public const int img_mymibyo_xxhdpi = 2131165554;
			
			public const int miterio = 2131165555;
			
			public const int injection_s_xxhdpi = 2131165556;
			
			public const int injection_xxhdpi = 2131165557;
			
			public const int elnevan = 2131165558;
			
			public const int kiroku_xxhdpi = 2131165559;
			
			public const int calvivan = 2131165560;
			
			public const int kodomo_001 = 2131165561;
			
			public const int kodomo_002 = 2131165562;
			
			public const int kodomo_003 = 2131165563;
			
			public const int kodomo_004 = 2131165564;
			
			public const int kodomo_005 = 2131165565;
			
			public const int kodomo_006 = 2131165566;
			
			public const int kodomo_007 = 2131165567;
			
			public const int kodomo_008 = 2131165568;
			
			public const int kodomo_009 = 2131165569;
			
			public const int kodomo_010 = 2131165570;
			
			public const int kodomo_011 = 2131165571;
			
			public const int kodomo_012 = 2131165572;
			
			public const int kodomo_013 = 2131165573;
			
			public const int kodomo_014 = 2131165574;
			
			public const int kodomo_015 = 2131165575;
			
			public const int kodomo_016 = 2131165576;
			
			public const int kodomo_017 = 2131165577;
			
			public const int kodomo_018 = 2131165578;
			
			public const int kodomo_019 = 2131165579;
			
			public const int kodomo_020 = 2131165580;
			
			public const int kodomo_021 = 2131165581;
			
			public const int kodomo_022 = 2131165582;
			
			public const int kodomo_024 = 2131165583;
			
			public const int kodomo_025 = 2131165584;
			
			public const int kodomo_026 = 2131165585;
			
			public const int kodomo_028 = 2131165586;
			
			public const int kodomo_029 = 2131165587;
			
			public const int kodomo_030 = 2131165588;
			
			public const int kodomo_031 = 2131165589;
			
			public const int kodomo_032 = 2131165590;
			
			public const int kodomo_034 = 2131165591;
			
			public const int kodomo_035 = 2131165592;
			
			public const int kodomo_036 = 2131165593;
			
			public const int kodomo_037 = 2131165594;
			
			public const int kodomo_038 = 2131165595;
			
			public const int kodomo_039 = 2131165596;
			
			public const int kodomo_040 = 2131165597;
			
			public const int kodomo_041 = 2131165598;
			
			public const int kodomo_042 = 2131165599;
			
			public const int kodomo_043 = 2131165600;
			
			public const int kodomo_044 = 2131165601;
			
			public const int kodomo_045 = 2131165602;
			
			public const int kodomo_046 = 2131165603;
			
			public const int kodomo_047 = 2131165604;
			
			public const int kodomo_048 = 2131165605;
			
			public const int kodomo_049 = 2131165606;
			
			public const int kodomo_050 = 2131165607;
			
			public const int kodomo_051 = 2131165608;
			
			public const int kodomo_052 = 2131165609;
			
			public const int kodomo_053 = 2131165610;
			
			public const int kodomo_054 = 2131165611;
			
			public const int kodomo_055 = 2131165612;
			
			public const int kodomo_056 = 2131165613;
			
			public const int kodomo_057 = 2131165614;
			
			public const int kodomo_058 = 2131165615;
			
			public const int kodomo_059 = 2131165616;
			
			public const int kodomo_060 = 2131165617;
			
			public const int kodomo_061 = 2131165618;
			
			public const int kodomo_062 = 2131165619;
			
			public const int kodomo_063 = 2131165620;
			
			public const int kodomo_064 = 2131165621;
			
			public const int kodomo_065 = 2131165622;
			
			public const int kodomo_066 = 2131165623;
			
			public const int kodomo_067 = 2131165624;
			
			public const int kodomo_068 = 2131165625;
			
			public const int kodomo_070 = 2131165626;
			
			public const int kodomo_071 = 2131165627;
			
			public const int kodomo_072 = 2131165628;
			
			public const int kodomo_073 = 2131165629;
			
			public const int kodomo_074 = 2131165630;
			
			public const int kodomo_075 = 2131165631;
			
			public const int kodomo_076 = 2131165632;
			
			public const int kodomo_077 = 2131165633;
			
			public const int kodomo_078 = 2131165634;
			
			public const int kodomo_079 = 2131165635;
			
			public const int kodomo_080 = 2131165636;
			
			public const int kodomo_081 = 2131165637;
			
			public const int kodomo_082 = 2131165638;
			
			public const int kodomo_083 = 2131165639;
			
			public const int kodomo_084 = 2131165640;
			
			public const int kodomo_085 = 2131165641;
			
			public const int kodomo_086 = 2131165642;
			
			public const int kodomo_087 = 2131165643;
			
			public const int kodomo_088 = 2131165644;
			
			public const int kodomo_089 = 2131165645;
			
			public const int kodomo_090 = 2131165646;
			
			public const int kodomo_091 = 2131165647;
			
			public const int kodomo_092 = 2131165648;
			
			public const int kodomo_093 = 2131165649;
			
			public const int kodomo_094 = 2131165650;
			
			public const int kodomo_095 = 2131165651;
			
			public const int kodomo_096 = 2131165652;
			
			public const int kodomo_097 = 2131165653;
			
			public const int kodomo_098 = 2131165654;
			
			public const int kodomo_099 = 2131165655;
			
			public const int kodomo_100 = 2131165656;
			
			public const int kodomo_101 = 2131165657;
			
			public const int kodomo_102 = 2131165658;
			
			public const int kodomo_103 = 2131165659;
			
			public const int kodomo_104 = 2131165660;
			
			public const int kodomo_105 = 2131165661;
			
			public const int kodomo_106 = 2131165662;
			
			public const int kodomo_107 = 2131165663;
			
			public const int kodomo_108 = 2131165664;
			
			public const int kodomo_109 = 2131165665;
			
			public const int kodomo_110 = 2131165666;
			
			public const int kodomo_111 = 2131165667;
			
			public const int kodomo_112 = 2131165668;
			
			public const int kodomo_113 = 2131165669;
			
			public const int kodomo_114 = 2131165670;
			
			public const int kodomo_115 = 2131165671;
			
			public const int kodomo_116 = 2131165672;
			
			public const int kodomo_117 = 2131165673;
			
			public const int kodomo_118 = 2131165674;
			
			public const int kodomo_119 = 2131165675;
			
			public const int kodomo_120 = 2131165676;
			
			public const int kodomo_121 = 2131165677;
			
			public const int kodomo_122 = 2131165678;
			
			public const int kodomo_123 = 2131165679;
			
			public const int kodomo_124 = 2131165680;
			
			public const int kodomo_125 = 2131165681;
			
			public const int kodomo_126 = 2131165682;
			
			public const int kodomo_127 = 2131165683;
			
			public const int kodomo_128 = 2131165684;
			
			public const int kodomo_129 = 2131165685;
			
			public const int kodomo_130 = 2131165686;
			
			public const int kodomo_131 = 2131165687;
			
			public const int kodomo_132 = 2131165688;
			
			public const int kodomo_133 = 2131165689;
			
			public const int kodomo_134 = 2131165690;
			
			public const int kodomo_135 = 2131165691;
			
			public const int kodomo_136 = 2131165692;
			
			public const int kodomo_137 = 2131165693;
			
			public const int kodomo_138 = 2131165694;
			
			public const int kodomo_139 = 2131165695;
			
			public const int kodomo_140 = 2131165696;
			
			public const int kodomo_141 = 2131165697;
			
			public const int kodomo_142 = 2131165698;
			
			public const int kodomo_143 = 2131165699;
			
			public const int kodomo_144 = 2131165700;
			
			public const int kodomo_145 = 2131165701;
			
			public const int kodomo_146 = 2131165702;
			
			public const int kodomo_147 = 2131165703;
			
			public const int kodomo_148 = 2131165704;
			
			public const int kodomo_149 = 2131165705;
			
			public const int kodomo_150 = 2131165706;
			
			public const int kodomo_151 = 2131165707;
			
			public const int kodomo_152 = 2131165708;
			
			public const int kodomo_153 = 2131165709;
			
			public const int kodomo_154 = 2131165710;
			
			public const int kodomo_155 = 2131165711;
			
			public const int kodomo_156 = 2131165712;
			
			public const int kodomo_157 = 2131165713;
			
			public const int kodomo_158 = 2131165714;
			
			public const int kodomo_159 = 2131165715;
			
			public const int kodomo_160 = 2131165716;
			
			public const int kodomo_161 = 2131165717;
			
			public const int kodomo_162 = 2131165718;
			
			public const int kodomo_163 = 2131165719;
			
			public const int LGVaccinationScheduleViewApcancelButtonBackground = 2131165720;
			
			public const int LGVaccinationScheduleViewAppointButtonBackground = 2131165721;
			
			public const int line_selviro_bnr_mono = 2131165722;
			
			public const int ListViewDivider = 2131165723;
			
			public const int Loading_img_01 = 2131165724;
			
			public const int Loading_img_02 = 2131165725;
			
			public const int login = 2131165726;
			
			public const int LoginButtonBackground = 2131165727;
			
			public const int loginfinally_xxhdpi = 2131165728;
			
			public const int LoginLinearLayoutBackground = 2131165729;
			
			public const int LoginProfileBackButtonBackground = 2131165730;
			
			public const int LoginProfileChildContinueLoginButtonBackground = 2131165731;
			
			public const int LoginProfileConfirmButtonBackground = 2131165732;
			
			public const int LoginProfileConfirmCheckBoxBackground = 2131165733;
			
			public const int logo_priverel_xxhdpi = 2131165734;
			
			public const int logo_bypriverel_xxhdpi = 2131165735;
			
			public const int logo_facebook_xxhdpi = 2131165736;
			
			public const int logo_line_xxhdpi = 2131165737;
			
			public const int logo_twitter_xxhdpi = 2131165738;
			
			public const int logout = 2131165739;
			
			public const int MainViewChildBirthButtonSelector = 2131165740;
			
			public const int MainViewChildStatusButtonSelector = 2131165741;
			
			public const int MainViewCommonButtonSelector = 2131165742;
			
			public const int MainViewFetusBirthRegisterButtonSelector = 2131165743;
			
			public const int MainViewFetusBirthRegisterTextSelector = 2131165744;
			
			public const int MainViewRoundedCornerBackground = 2131165745;
			
			public const int MainViewTabBarSelector = 2131165746;
			
			public const int MainViewTabBarTextSelector = 2131165747;
			
			public const int MaternityHealthExamCheckBackground = 2131165748;
			
			public const int MenuItemBackground = 2131165749;
			
			public const int NameViewForListBackground = 2131165750;
			
			public const int navigation_empty_icon = 2131165751;
			
			public const int NextButtonBackground = 2131165752;
			
			public const int nextday_xxhdpi = 2131165753;
			
			public const int NoticeWebViewRoundedCornerBackground = 2131165754;
			
			public const int notification_action_background = 2131165755;
			
			public const int notification_bg = 2131165756;
			
			public const int notification_bg_low = 2131165757;
			
			public const int notification_bg_low_normal = 2131165758;
			
			public const int notification_bg_low_pressed = 2131165759;
			
			public const int notification_bg_normal = 2131165760;
			
			public const int notification_bg_normal_pressed = 2131165761;
			
			public const int notification_icon_background = 2131165762;
			
			public const int notification_template_icon_bg = 2131165763;
			
			public const int notification_template_icon_low_bg = 2131165764;
			
			public const int notification_tile_bg = 2131165765;
			
			public const int notify_panel_notification_icon_bg = 2131165766;
			
			public const int OkButtonBackground = 2131165767;
			
			public const int operation_s_xxhdpi = 2131165768;
			
			public const int pdf_xxhdpi = 2131165769;
			
			public const int pen10_xxhdpi = 2131165770;
			
			public const int pen2_xxhdpi = 2131165771;
			
			public const int pen4_xxhdpi = 2131165772;
			
			public const int pen5_xxhdpi = 2131165773;
			
			public const int pen6_xxhdpi = 2131165774;
			
			public const int pen8_xxhdpi = 2131165775;
			
			public const int pen9_xxhdpi = 2131165776;
			
			public const int pen_bg_xxhdpi = 2131165777;
			
			public const int PointCircleBackground = 2131165778;
			
			public const int PopUpBackground = 2131165779;
			
			public const int PregnancyHintBackground = 2131165780;
			
			public const int prevday_xxhdpi = 2131165781;
			
			public const int ProgressDialogBackground = 2131165782;
			
			public const int RadioButtonSexBackground = 2131165783;
			
			public const int RadioButtonSexBackgroundSelector = 2131165784;
			
			public const int RadioButtonSexTabBackground = 2131165785;
			
			public const int RecommendViewBackground = 2131165786;
			
			public const int RecommendViewBackgroundSelector = 2131165787;
			
			public const int RecommendViewIndicatorSelector = 2131165788;
			
			public const int recordbuttoncheckbox_xxhdpi = 2131165789;
			
			public const int RecordContentItemBackground = 2131165790;
			
			public const int ReturnButtonBackground = 2131165791;
			
			public const int ReviewDialogBackButtonBackground = 2131165792;
			
			public const int ReviewDialogConfirmButtonBackground = 2131165793;
			
			public const int ReviewDialogLinearLayoutBackground = 2131165794;
			
			public const int RoundedCornerDialogBackground = 2131165795;
			
			public const int RoundedCornerEditText = 2131165796;
			
			public const int pelvinia = 2131165797;
			
			public const int soldeza = 2131165798;
			
			public const int gardeza = 2131165799;
			
			public const int calnotix = 2131165800;
			
			public const int ScheduleButtonEditBackground = 2131165801;
			
			public const int ScheduleButtonInputtingBackground = 2131165802;
			
			public const int ScheduleButtonPrimaryBackground = 2131165803;
			
			public const int ScheduleButtonSaveBackground = 2131165804;
			
			public const int setting = 2131165805;
			
			public const int smallicon = 2131165806;
			
			public const int spinner_none_bg_tap_xxhdpi = 2131165807;
			
			public const int spinner_none_bg_xxhdpi = 2131165808;
			
			public const int SpinnerModeBackground = 2131165809;
			
			public const int splash_xxhdpi = 2131165811;
			
			public const int splash2_xxhdpi = 2131165810;
			
			public const int SplashBackground = 2131165812;
			
			public const int support = 2131165813;
			
			public const int taiji_01 = 2131165814;
			
			public const int taiji_02 = 2131165815;
			
			public const int taiji_03 = 2131165816;
			
			public const int taiji_04 = 2131165817;
			
			public const int taiji_05 = 2131165818;
			
			public const int taiji_06 = 2131165819;
			
			public const int taiji_07 = 2131165820;
			
			public const int taiji_08 = 2131165821;
			
			public const int taiji_09 = 2131165822;
			
			public const int taiji_10 = 2131165823;
			
			public const int taiji_11 = 2131165824;
			
			public const int taiji_12 = 2131165825;
			
			public const int taiji_13 = 2131165826;
			
			public const int taiji_14 = 2131165827;
			
			public const int taiji_15 = 2131165828;
			
			public const int taiji_16 = 2131165829;
			
			public const int taiji_17 = 2131165830;
			
			public const int taiji_18 = 2131165831;
			
			public const int ellaren = 2131165832;
			
			public const int rennorio = 2131165833;
			
			public const int tooltip_frame_dark = 2131165834;
			
			public const int tooltip_frame_light = 2131165835;
			
			public const int tooltip_login_xxhdpi = 2131165836;
			
			public const int tooth_xxhdpi = 2131165837;
			
			public const int TutorrialPaperViewIndicatorCheckedStyle = 2131165838;
			
			public const int TutorrialPaperViewIndicatorSelector = 2131165839;
			
			public const int TutorrialPaperViewIndicatorUncheckedStyle = 2131165840;
			
			public const int TwitterDialogBackground = 2131165841;
			
			public const int UsefulInfoDetailDialogLinerLayoutBackground = 2131165842;
			
			public const int VaccineScheduleDefaultButtonBackground = 2131165843;
			
			public const int VaccineSchedulePastButtonBackground = 2131165844;
			
			public const int VaccineSchedulerChangeButtonBackground = 2131165845;
			
			public const int VaccineSchedulerHospitalTelBackground = 2131165846;
			
			public const int VaccineSchedulerInoculatedButtonBackground = 2131165847;
			
			public const int VaccineSchedulerInputButtonBackground = 2131165848;
			
			public const int VaccineScheduleWillButtonBackground = 2131165849;
			
			public const int video = 2131165850;
			
			public const int zenlero = 2131165851;
			
			public const int talmevia = 2131165852;
		}
	}
}
#pragma warning restore 1591
