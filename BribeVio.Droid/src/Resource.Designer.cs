#pragma warning disable 1591

namespace BribeVio.Droid {
    /// <summary>
    ///  アプリケーションのリソースを定義する、自動生成されたクラスです。
    /// </summary>
    public partial class Resource {
        public class Color {
            // aapt resource value: 0x7f0a009b
            public const int BeltBackgroundColor = 2131361947;

            // aapt resource value: 0x7f0a00ba
            public const int CalendarLegendViewTextColor = 2131361978;

            // aapt resource value: 0x7f0a00b9
            public const int CalendarLegendViewTextViewColor = 2131361977;

            // aapt resource value: 0x7f0a00b8
            public const int CalendarViewBackgroundColor = 2131361976;

            // aapt resource value: 0x7f0a00b7
            public const int CalendarViewLinearLayoutTextColor = 2131361975;

            // aapt resource value: 0x7f0a00bb
            public const int ChildRegisterAffirmContentsViewLayoutBackgroundColor = 2131361979;

            // aapt resource value: 0x7f0a00bc
            public const int ChildRegisterAffirmContentsViewTextColor = 2131361980;

            // aapt resource value: 0x7f0a00bd
            public const int ChildRegisterAffirmContentsViewTextSetingColor = 2131361981;

            // aapt resource value: 0x7f0a00a0
            public const int ChildRegisterContentsViewClassChangeChildColorSelecter = 2131361952;

            // aapt resource value: 0x7f0a00c1
            public const int ChildRegisterContentsViewMustTextColor = 2131361985;

            // aapt resource value: 0x7f0a00be
            public const int ChildRegisterContentsViewTextColor = 2131361982;

            // aapt resource value: 0x7f0a00c0
            public const int ChildRegisterContentsViewTextViewColor = 2131361984;

            // aapt resource value: 0x7f0a00bf
            public const int ChildRegisterContentsViewTypeTextColor = 2131361983;

            // aapt resource value: 0x7f0a00b1
            public const int CommonChildListViewRecycleViewBackgroundColor = 2131361969;

            // aapt resource value: 0x7f0a009a
            public const int ContentsAreaBackgroundColor = 2131361946;

            // aapt resource value: 0x7f0a00d8
            public const int DrawableHomeViewChildListItemChildSelectedBackgroundStrokeSolid = 2131362008;

            // aapt resource value: 0x7f0a00d6
            public const int DrawableHomeViewChildListItemFetusSelectedBackgroundStroke = 2131362006;

            // aapt resource value: 0x7f0a00d7
            public const int DrawableHomeViewChildListItemFetusSelectedBackgroundStrokeSolid = 2131362007;

            // aapt resource value: 0x7f0a00cc
            public const int DrawableHomeViewNoticeBarSelectorFalseColor = 2131361996;

            // aapt resource value: 0x7f0a00cb
            public const int DrawableHomeViewNoticeBarSelectorTrueColor = 2131361995;

            // aapt resource value: 0x7f0a00ca
            public const int DrawableHomeViewUsefulInfoBackgroundColor = 2131361994;

            // aapt resource value: 0x7f0a00ce
            public const int DrawableLoginLinearLayoutBackgroundColor = 2131361998;

            // aapt resource value: 0x7f0a00cf
            public const int DrawableLoginLinearLayoutForegroundColor = 2131361999;

            // aapt resource value: 0x7f0a00d4
            public const int DrawableLoginProfileBackButtonBackgroundPressedColor = 2131362004;

            // aapt resource value: 0x7f0a00d3
            public const int DrawableLoginProfileBackButtonBackgroundShapeColor = 2131362003;

            // aapt resource value: 0x7f0a00cd
            public const int DrawableLoginProfileConfirmButtonBackgroundColor = 2131361997;

            // aapt resource value: 0x7f0a00d2
            public const int DrawableLoginProfileConfirmCheckBoxButtonColor = 2131362002;

            // aapt resource value: 0x7f0a00c8
            public const int DrawableMainViewRoundedCornerBackground = 2131361992;

            // aapt resource value: 0x7f0a00c7
            public const int DrawableMainViewRoundedCornerBackgroundRectangle = 2131361991;

            // aapt resource value: 0x7f0a00c9
            public const int DrawableMianViewChildStatusButtonSelector = 2131361993;

            // aapt resource value: 0x7f0a00d9
            public const int DrawableRadioButtonSexTabBackgroundColor = 2131362009;

            // aapt resource value: 0x7f0a00d5
            public const int DrawableRecommendViewBackgroundSelectorColor = 2131362005;

            // aapt resource value: 0x7f0a00da
            public const int DrawableRecommendViewIndicatorSelectorFalseColor = 2131362010;

            // aapt resource value: 0x7f0a00db
            public const int DrawableRecommendViewIndicatorSelectorTrueColor = 2131362011;

            // aapt resource value: 0x7f0a00dc
            public const int DrawableRecordViewItemSelectorTrueColor = 2131362012;

            // aapt resource value: 0x7f0a00d1
            public const int Drawablebtn_mail_backgroundPressedColor = 2131362001;

            // aapt resource value: 0x7f0a00d0
            public const int Drawablebtn_mail_backgroundshapeColor = 2131362000;

            // aapt resource value: 0x7f0a009c
            public const int HighlightedColor = 2131361948;

            // aapt resource value: 0x7f0a00e8
            public const int HomeViewBadgeNoticeBarBackground = 2131362024;

            // aapt resource value: 0x7f0a00e9
            public const int HomeViewBadgeNoticeBarText = 2131362025;

            // aapt resource value: 0x7f0a00e6
            public const int HomeViewBadgeTabBarBackground = 2131362022;

            // aapt resource value: 0x7f0a00e7
            public const int HomeViewBadgeTabBarText = 2131362023;

            // aapt resource value: 0x7f0a009e
            public const int HomeViewBrackgroundColor = 2131361950;

            // aapt resource value: 0x7f0a00e4
            public const int HomeViewChildDetailAreaBackground = 2131362020;

            // aapt resource value: 0x7f0a00a5
            public const int HomeViewNoticeBarSelectorFalseColor = 2131361957;

            // aapt resource value: 0x7f0a00a4
            public const int HomeViewNoticeBarSelectorTrueColor = 2131361956;

            // aapt resource value: 0x7f0a00e5
            public const int HomeViewUsefulInfoAreaBackground = 2131362021;

            // aapt resource value: 0x7f0a00c3
            public const int Item_LGScheduleDetailVaccineTextColor = 2131361987;

            // aapt resource value: 0x7f0a00c4
            public const int Item_LGScheduleHospitalTextColor = 2131361988;

            // aapt resource value: 0x7f0a00c5
            public const int Item_MenuViewSection_SpaceViewBackgroundColor = 2131361989;

            // aapt resource value: 0x7f0a00c2
            public const int Item_NoticeViewTextColor = 2131361986;

            // aapt resource value: 0x7f0a00c6
            public const int Item_ScheduleDetailSectionBackground = 2131361990;

            // aapt resource value: 0x7f0a0096
            public const int LGDailyDetailScheduleAdapterBabyNameBackgroundColor = 2131361942;

            // aapt resource value: 0x7f0a0094
            public const int LGDailyDetailScheduleAdapterClassColor = 2131361940;

            // aapt resource value: 0x7f0a0095
            public const int LGDailyDetailScheduleAdapterClassTextColor = 2131361941;

            // aapt resource value: 0x7f0a0097
            public const int LGDailyDetailScheduleAdapterFetalNameBackgroundColor = 2131361943;

            // aapt resource value: 0x7f0a00b2
            public const int LGDailyDetailScheduleViewMvxListViewBackgroundColor = 2131361970;

            // aapt resource value: 0x7f0a00a2
            public const int LoginConfirmViewLinearLayoutBackgroundColor = 2131361954;

            // aapt resource value: 0x7f0a00a3
            public const int LoginConfirmViewLinearLayoutTextViewColor = 2131361955;

            // aapt resource value: 0x7f0a00a1
            public const int LoginConfirmViewScrollViewBackgroundColor = 2131361953;

            // aapt resource value: 0x7f0a0099
            public const int MainColor = 2131361945;

            // aapt resource value: 0x7f0a0085
            public const int MainViewDivider = 2131361925;

            // aapt resource value: 0x7f0a00a6
            public const int MainViewFragmentContainerBackgroundColor = 2131361958;

            // aapt resource value: 0x7f0a00a9
            public const int MainViewLinearLayoutPopupViewLoginBackgroundColor = 2131361961;

            // aapt resource value: 0x7f0a00a7
            public const int MainViewRadioButtonHomeButtonColor = 2131361959;

            // aapt resource value: 0x7f0a00a8
            public const int MainViewRadioButtonViewBackgroundColor = 2131361960;

            // aapt resource value: 0x7f0a00af
            public const int MainViewRecordGridViewBackgroundColor = 2131361967;

            // aapt resource value: 0x7f0a00f1
            public const int MainViewTabBarCityAndDiaryTextSelectorFalseColor = 2131362033;

            // aapt resource value: 0x7f0a00f0
            public const int MainViewTabBarCityAndDiaryTextSelectorTrueColor = 2131362032;

            // aapt resource value: 0x7f0a00ec
            public const int MainViewTabBarCitySelectorFalseColor = 2131362028;

            // aapt resource value: 0x7f0a00ed
            public const int MainViewTabBarCitySelectorTrueColor = 2131362029;

            // aapt resource value: 0x7f0a00f2
            public const int MainViewTabBarCityTextHomeSelectorFalseColor = 2131362034;

            // aapt resource value: 0x7f0a00f3
            public const int MainViewTabBarCityTextHomeSelectorTrueColor = 2131362035;

            // aapt resource value: 0x7f0a00ee
            public const int MainViewTabBarDiarySelectorFalseColor = 2131362030;

            // aapt resource value: 0x7f0a00ef
            public const int MainViewTabBarDiarySelectorTrueColor = 2131362031;

            // aapt resource value: 0x7f0a00ea
            public const int MainViewTabBarHomeSelectorFalseColor = 2131362026;

            // aapt resource value: 0x7f0a00eb
            public const int MainViewTabBarHomeSelectorTrueColor = 2131362027;

            // aapt resource value: 0x7f0a00ac
            public const int MainViewTabBarSelectorFalseColor = 2131361964;

            // aapt resource value: 0x7f0a00ad
            public const int MainViewTabBarSelectorTrueColor = 2131361965;

            // aapt resource value: 0x7f0a00aa
            public const int MainViewTabBarTextSelectorFalseColor = 2131361962;

            // aapt resource value: 0x7f0a00ab
            public const int MainViewTabBarTextSelectorTrueColor = 2131361963;

            // aapt resource value: 0x7f0a00ae
            public const int MainViewToolBarTextViewColor = 2131361966;

            // aapt resource value: 0x7f0a00b0
            public const int MultiLanguageViewBackgroundColor = 2131361968;

            // aapt resource value: 0x7f0a00b3
            public const int NaoticeViewBackgroundColor = 2131361971;

            // aapt resource value: 0x7f0a00b4
            public const int NoticeViewTagLinearLayoutBackgroundColor = 2131361972;

            // aapt resource value: 0x7f0a00b5
            public const int NoticeView_TagTextViewColor = 2131361973;

            // aapt resource value: 0x7f0a007a
            public const int PickerLightGray = 2131361914;

            // aapt resource value: 0x7f0a00e3
            public const int SettingViewSectionBackground = 2131362019;

            // aapt resource value: 0x7f0a009f
            public const int SplashViewBackgroundColor = 2131361951;

            // aapt resource value: 0x7f0a00dd
            public const int StyleActionBarTitleTextStyleColor = 2131362013;

            // aapt resource value: 0x7f0a00de
            public const int StyleMainActionBarTabColor = 2131362014;

            // aapt resource value: 0x7f0a00df
            public const int StylePointCircleStyleColor = 2131362015;

            // aapt resource value: 0x7f0a00b6
            public const int SupporMenu_EmptyItemViewColor = 2131361974;

            // aapt resource value: 0x7f0a009d
            public const int ViewTextColor = 2131361949;

            // aapt resource value: 0x7f0a00f4
            public const int abc_background_cache_hint_selector_material_dark = 2131362036;

            // aapt resource value: 0x7f0a00f5
            public const int abc_background_cache_hint_selector_material_light = 2131362037;

            // aapt resource value: 0x7f0a00f6
            public const int abc_btn_colored_borderless_text_material = 2131362038;

            // aapt resource value: 0x7f0a00f7
            public const int abc_btn_colored_text_material = 2131362039;

            // aapt resource value: 0x7f0a00f8
            public const int abc_color_highlight_material = 2131362040;

            // aapt resource value: 0x7f0a00f9
            public const int abc_hint_foreground_material_dark = 2131362041;

            // aapt resource value: 0x7f0a00fa
            public const int abc_hint_foreground_material_light = 2131362042;

            // aapt resource value: 0x7f0a0018
            public const int abc_input_method_navigation_guard = 2131361816;

            // aapt resource value: 0x7f0a00fb
            public const int abc_primary_text_disable_only_material_dark = 2131362043;

            // aapt resource value: 0x7f0a00fc
            public const int abc_primary_text_disable_only_material_light = 2131362044;

            // aapt resource value: 0x7f0a00fd
            public const int abc_primary_text_material_dark = 2131362045;

            // aapt resource value: 0x7f0a00fe
            public const int abc_primary_text_material_light = 2131362046;

            // aapt resource value: 0x7f0a00ff
            public const int abc_search_url_text = 2131362047;

            // aapt resource value: 0x7f0a0019
            public const int abc_search_url_text_normal = 2131361817;

            // aapt resource value: 0x7f0a001a
            public const int abc_search_url_text_pressed = 2131361818;

            // aapt resource value: 0x7f0a001b
            public const int abc_search_url_text_selected = 2131361819;

            // aapt resource value: 0x7f0a0100
            public const int abc_secondary_text_material_dark = 2131362048;

            // aapt resource value: 0x7f0a0101
            public const int abc_secondary_text_material_light = 2131362049;

            // aapt resource value: 0x7f0a0102
            public const int abc_tint_btn_checkable = 2131362050;

            // aapt resource value: 0x7f0a0103
            public const int abc_tint_default = 2131362051;

            // aapt resource value: 0x7f0a0104
            public const int abc_tint_edittext = 2131362052;

            // aapt resource value: 0x7f0a0105
            public const int abc_tint_seek_thumb = 2131362053;

            // aapt resource value: 0x7f0a0106
            public const int abc_tint_spinner = 2131362054;

            // aapt resource value: 0x7f0a0107
            public const int abc_tint_switch_track = 2131362055;

            // aapt resource value: 0x7f0a001c
            public const int accent_material_dark = 2131361820;

            // aapt resource value: 0x7f0a001d
            public const int accent_material_light = 2131361821;

            // aapt resource value: 0x7f0a001e
            public const int background_floating_material_dark = 2131361822;

            // aapt resource value: 0x7f0a001f
            public const int background_floating_material_light = 2131361823;

            // aapt resource value: 0x7f0a0020
            public const int background_material_dark = 2131361824;

            // aapt resource value: 0x7f0a0021
            public const int background_material_light = 2131361825;

            // aapt resource value: 0x7f0a006f
            public const int black = 2131361903;

            // aapt resource value: 0x7f0a007f
            public const int blackFont = 2131361919;

            // aapt resource value: 0x7f0a0087
            public const int black_renewalMainViewTextColor = 2131361927;

            // aapt resource value: 0x7f0a007b
            public const int blueResetPwdBtn = 2131361915;

            // aapt resource value: 0x7f0a0022
            public const int bright_foreground_disabled_material_dark = 2131361826;

            // aapt resource value: 0x7f0a0023
            public const int bright_foreground_disabled_material_light = 2131361827;

            // aapt resource value: 0x7f0a0024
            public const int bright_foreground_inverse_material_dark = 2131361828;

            // aapt resource value: 0x7f0a0025
            public const int bright_foreground_inverse_material_light = 2131361829;

            // aapt resource value: 0x7f0a0026
            public const int bright_foreground_material_dark = 2131361830;

            // aapt resource value: 0x7f0a0027
            public const int bright_foreground_material_light = 2131361831;

            // aapt resource value: 0x7f0a0068
            public const int browser_actions_bg_grey = 2131361896;

            // aapt resource value: 0x7f0a0069
            public const int browser_actions_divider_color = 2131361897;

            // aapt resource value: 0x7f0a006a
            public const int browser_actions_text_color = 2131361898;

            // aapt resource value: 0x7f0a006b
            public const int browser_actions_title_color = 2131361899;

            // aapt resource value: 0x7f0a0028
            public const int button_material_dark = 2131361832;

            // aapt resource value: 0x7f0a0029
            public const int button_material_light = 2131361833;

            // aapt resource value: 0x7f0a0014
            public const int cardview_dark_background = 2131361812;

            // aapt resource value: 0x7f0a0015
            public const int cardview_light_background = 2131361813;

            // aapt resource value: 0x7f0a0016
            public const int cardview_shadow_end_color = 2131361814;

            // aapt resource value: 0x7f0a0017
            public const int cardview_shadow_start_color = 2131361815;

            // aapt resource value: 0x7f0a0008
            public const int com_facebook_blue = 2131361800;

            // aapt resource value: 0x7f0a0009
            public const int com_facebook_button_background_color = 2131361801;

            // aapt resource value: 0x7f0a000a
            public const int com_facebook_button_background_color_disabled = 2131361802;

            // aapt resource value: 0x7f0a000b
            public const int com_facebook_button_background_color_pressed = 2131361803;

            // aapt resource value: 0x7f0a0108
            public const int com_facebook_button_text_color = 2131362056;

            // aapt resource value: 0x7f0a000c
            public const int com_facebook_device_auth_text = 2131361804;

            // aapt resource value: 0x7f0a000d
            public const int com_facebook_likeboxcountview_border_color = 2131361805;

            // aapt resource value: 0x7f0a000e
            public const int com_facebook_likeboxcountview_text_color = 2131361806;

            // aapt resource value: 0x7f0a000f
            public const int com_facebook_likeview_text_color = 2131361807;

            // aapt resource value: 0x7f0a0010
            public const int com_facebook_primary_button_disabled_text_color = 2131361808;

            // aapt resource value: 0x7f0a0011
            public const int com_facebook_primary_button_pressed_text_color = 2131361809;

            // aapt resource value: 0x7f0a0012
            public const int com_facebook_primary_button_text_color = 2131361810;

            // aapt resource value: 0x7f0a0013
            public const int com_smart_login_code = 2131361811;

            // aapt resource value: 0x7f0a0109
            public const int common_google_signin_btn_text_dark = 2131362057;

            // aapt resource value: 0x7f0a0000
            public const int common_google_signin_btn_text_dark_default = 2131361792;

            // aapt resource value: 0x7f0a0001
            public const int common_google_signin_btn_text_dark_disabled = 2131361793;

            // aapt resource value: 0x7f0a0002
            public const int common_google_signin_btn_text_dark_focused = 2131361794;

            // aapt resource value: 0x7f0a0003
            public const int common_google_signin_btn_text_dark_pressed = 2131361795;

            // aapt resource value: 0x7f0a010a
            public const int common_google_signin_btn_text_light = 2131362058;

            // aapt resource value: 0x7f0a0004
            public const int common_google_signin_btn_text_light_default = 2131361796;

            // aapt resource value: 0x7f0a0005
            public const int common_google_signin_btn_text_light_disabled = 2131361797;

            // aapt resource value: 0x7f0a0006
            public const int common_google_signin_btn_text_light_focused = 2131361798;

            // aapt resource value: 0x7f0a0007
            public const int common_google_signin_btn_text_light_pressed = 2131361799;

            // aapt resource value: 0x7f0a010b
            public const int common_google_signin_btn_tint = 2131362059;

            // aapt resource value: 0x7f0a0083
            public const int darkGreen = 2131361923;

            // aapt resource value: 0x7f0a0076
            public const int darkPinkBackground = 2131361910;

            // aapt resource value: 0x7f0a00e1
            public const int defaultActionBar = 2131362017;

            // aapt resource value: 0x7f0a00e0
            public const int defaultFond = 2131362016;

            // aapt resource value: 0x7f0a00e2
            public const int default_renewalMainColor = 2131362018;

            // aapt resource value: 0x7f0a0055
            public const int design_bottom_navigation_shadow_color = 2131361877;

            // aapt resource value: 0x7f0a0056
            public const int design_default_color_primary = 2131361878;

            // aapt resource value: 0x7f0a0057
            public const int design_default_color_primary_dark = 2131361879;

            // aapt resource value: 0x7f0a010c
            public const int design_error = 2131362060;

            // aapt resource value: 0x7f0a0058
            public const int design_fab_shadow_end_color = 2131361880;

            // aapt resource value: 0x7f0a0059
            public const int design_fab_shadow_mid_color = 2131361881;

            // aapt resource value: 0x7f0a005a
            public const int design_fab_shadow_start_color = 2131361882;

            // aapt resource value: 0x7f0a005b
            public const int design_fab_stroke_end_inner_color = 2131361883;

            // aapt resource value: 0x7f0a005c
            public const int design_fab_stroke_end_outer_color = 2131361884;

            // aapt resource value: 0x7f0a005d
            public const int design_fab_stroke_top_inner_color = 2131361885;

            // aapt resource value: 0x7f0a005e
            public const int design_fab_stroke_top_outer_color = 2131361886;

            // aapt resource value: 0x7f0a005f
            public const int design_snackbar_background_color = 2131361887;

            // aapt resource value: 0x7f0a010d
            public const int design_tint_password_toggle = 2131362061;

            // aapt resource value: 0x7f0a002a
            public const int dim_foreground_disabled_material_dark = 2131361834;

            // aapt resource value: 0x7f0a002b
            public const int dim_foreground_disabled_material_light = 2131361835;

            // aapt resource value: 0x7f0a002c
            public const int dim_foreground_material_dark = 2131361836;

            // aapt resource value: 0x7f0a002d
            public const int dim_foreground_material_light = 2131361837;

            // aapt resource value: 0x7f0a002e
            public const int error_color_material_dark = 2131361838;

            // aapt resource value: 0x7f0a002f
            public const int error_color_material_light = 2131361839;

            // aapt resource value: 0x7f0a0030
            public const int foreground_material_dark = 2131361840;

            // aapt resource value: 0x7f0a0031
            public const int foreground_material_light = 2131361841;

            // aapt resource value: 0x7f0a0081
            public const int grayBackground = 2131361921;

            // aapt resource value: 0x7f0a007c
            public const int grayDivider = 2131361916;

            // aapt resource value: 0x7f0a0078
            public const int grayFont = 2131361912;

            // aapt resource value: 0x7f0a007d
            public const int grayFrame = 2131361917;

            // aapt resource value: 0x7f0a008c
            public const int gray_renewalLoginProfileInputViewTextColor = 2131361932;

            // aapt resource value: 0x7f0a0086
            public const int gray_renewalTapColor = 2131361926;

            // aapt resource value: 0x7f0a0032
            public const int highlighted_text_material_dark = 2131361842;

            // aapt resource value: 0x7f0a0033
            public const int highlighted_text_material_light = 2131361843;

            // aapt resource value: 0x7f0a007e
            public const int hospitalBackground = 2131361918;

            // aapt resource value: 0x7f0a0092
            public const int item_MenuSectionBackgroundColor = 2131361938;

            // aapt resource value: 0x7f0a0093
            public const int item_YearSpinnerColor = 2131361939;

            // aapt resource value: 0x7f0a0079
            public const int lightGrayFont = 2131361913;

            // aapt resource value: 0x7f0a0034
            public const int material_blue_grey_800 = 2131361844;

            // aapt resource value: 0x7f0a0035
            public const int material_blue_grey_900 = 2131361845;

            // aapt resource value: 0x7f0a0036
            public const int material_blue_grey_950 = 2131361846;

            // aapt resource value: 0x7f0a0037
            public const int material_deep_teal_200 = 2131361847;

            // aapt resource value: 0x7f0a0038
            public const int material_deep_teal_500 = 2131361848;

            // aapt resource value: 0x7f0a0039
            public const int material_grey_100 = 2131361849;

            // aapt resource value: 0x7f0a003a
            public const int material_grey_300 = 2131361850;

            // aapt resource value: 0x7f0a003b
            public const int material_grey_50 = 2131361851;

            // aapt resource value: 0x7f0a003c
            public const int material_grey_600 = 2131361852;

            // aapt resource value: 0x7f0a003d
            public const int material_grey_800 = 2131361853;

            // aapt resource value: 0x7f0a003e
            public const int material_grey_850 = 2131361854;

            // aapt resource value: 0x7f0a003f
            public const int material_grey_900 = 2131361855;

            // aapt resource value: 0x7f0a010e
            public const int mtrl_bottom_nav_colored_item_tint = 2131362062;

            // aapt resource value: 0x7f0a010f
            public const int mtrl_bottom_nav_item_tint = 2131362063;

            // aapt resource value: 0x7f0a0060
            public const int mtrl_btn_bg_color_disabled = 2131361888;

            // aapt resource value: 0x7f0a0110
            public const int mtrl_btn_bg_color_selector = 2131362064;

            // aapt resource value: 0x7f0a0111
            public const int mtrl_btn_ripple_color = 2131362065;

            // aapt resource value: 0x7f0a0112
            public const int mtrl_btn_stroke_color_selector = 2131362066;

            // aapt resource value: 0x7f0a0113
            public const int mtrl_btn_text_btn_ripple_color = 2131362067;

            // aapt resource value: 0x7f0a0061
            public const int mtrl_btn_text_color_disabled = 2131361889;

            // aapt resource value: 0x7f0a0114
            public const int mtrl_btn_text_color_selector = 2131362068;

            // aapt resource value: 0x7f0a0062
            public const int mtrl_btn_transparent_bg_color = 2131361890;

            // aapt resource value: 0x7f0a0115
            public const int mtrl_chip_background_color = 2131362069;

            // aapt resource value: 0x7f0a0116
            public const int mtrl_chip_close_icon_tint = 2131362070;

            // aapt resource value: 0x7f0a0117
            public const int mtrl_chip_ripple_color = 2131362071;

            // aapt resource value: 0x7f0a0118
            public const int mtrl_chip_text_color = 2131362072;

            // aapt resource value: 0x7f0a0119
            public const int mtrl_fab_ripple_color = 2131362073;

            // aapt resource value: 0x7f0a0063
            public const int mtrl_scrim_color = 2131361891;

            // aapt resource value: 0x7f0a011a
            public const int mtrl_tabs_colored_ripple_color = 2131362074;

            // aapt resource value: 0x7f0a011b
            public const int mtrl_tabs_icon_color_selector = 2131362075;

            // aapt resource value: 0x7f0a011c
            public const int mtrl_tabs_icon_color_selector_colored = 2131362076;

            // aapt resource value: 0x7f0a011d
            public const int mtrl_tabs_legacy_text_color_selector = 2131362077;

            // aapt resource value: 0x7f0a011e
            public const int mtrl_tabs_ripple_color = 2131362078;

            // aapt resource value: 0x7f0a011f
            public const int mtrl_text_btn_text_color_selector = 2131362079;

            // aapt resource value: 0x7f0a0064
            public const int mtrl_textinput_default_box_stroke_color = 2131361892;

            // aapt resource value: 0x7f0a0065
            public const int mtrl_textinput_disabled_color = 2131361893;

            // aapt resource value: 0x7f0a0066
            public const int mtrl_textinput_filled_box_default_background_color = 2131361894;

            // aapt resource value: 0x7f0a0067
            public const int mtrl_textinput_hovered_box_stroke_color = 2131361895;

            // aapt resource value: 0x7f0a006c
            public const int notification_action_color_filter = 2131361900;

            // aapt resource value: 0x7f0a006d
            public const int notification_icon_bg_color = 2131361901;

            // aapt resource value: 0x7f0a0054
            public const int notification_material_background_media_default_color = 2131361876;

            // aapt resource value: 0x7f0a0072
            public const int pinkActionBar = 2131361906;

            // aapt resource value: 0x7f0a0073
            public const int pinkButton = 2131361907;

            // aapt resource value: 0x7f0a0077
            public const int pinkDivider = 2131361911;

            // aapt resource value: 0x7f0a0071
            public const int pinkFond = 2131361905;

            // aapt resource value: 0x7f0a0082
            public const int pinkFont_tap = 2131361922;

            // aapt resource value: 0x7f0a0074
            public const int pinkLayout = 2131361908;

            // aapt resource value: 0x7f0a0075
            public const int pinkTextBackground = 2131361909;

            // aapt resource value: 0x7f0a0090
            public const int pink_renewalChildListViewBackgroundColor = 2131361936;

            // aapt resource value: 0x7f0a008f
            public const int pink_renewalChildRegisterViewRadioButtonColor = 2131361935;

            // aapt resource value: 0x7f0a008d
            public const int pink_renewalListViewItemClickColor = 2131361933;

            // aapt resource value: 0x7f0a008e
            public const int pink_renewalLoginConfirmBackgroundColor = 2131361934;

            // aapt resource value: 0x7f0a008b
            public const int pink_renewalLoginProfileInputViewErrMsgTextColor = 2131361931;

            // aapt resource value: 0x7f0a008a
            public const int pink_renewalLoginProfileInputViewMustTextColor = 2131361930;

            // aapt resource value: 0x7f0a0084
            public const int pink_renewalMainColor = 2131361924;

            // aapt resource value: 0x7f0a0088
            public const int pink_renewalMainViewBackgroundColor = 2131361928;

            // aapt resource value: 0x7f0a0089
            public const int pink_renewalMainViewSelectedColor = 2131361929;

            // aapt resource value: 0x7f0a0091
            public const int pink_renewalNoticePressedBackgroundColor = 2131361937;

            // aapt resource value: 0x7f0a0040
            public const int primary_dark_material_dark = 2131361856;

            // aapt resource value: 0x7f0a0041
            public const int primary_dark_material_light = 2131361857;

            // aapt resource value: 0x7f0a0042
            public const int primary_material_dark = 2131361858;

            // aapt resource value: 0x7f0a0043
            public const int primary_material_light = 2131361859;

            // aapt resource value: 0x7f0a0044
            public const int primary_text_default_material_dark = 2131361860;

            // aapt resource value: 0x7f0a0045
            public const int primary_text_default_material_light = 2131361861;

            // aapt resource value: 0x7f0a0046
            public const int primary_text_disabled_material_dark = 2131361862;

            // aapt resource value: 0x7f0a0047
            public const int primary_text_disabled_material_light = 2131361863;

            // aapt resource value: 0x7f0a0080
            public const int radioGroupBackground = 2131361920;

            // aapt resource value: 0x7f0a0048
            public const int ripple_material_dark = 2131361864;

            // aapt resource value: 0x7f0a0049
            public const int ripple_material_light = 2131361865;

            // aapt resource value: 0x7f0a004a
            public const int secondary_text_default_material_dark = 2131361866;

            // aapt resource value: 0x7f0a004b
            public const int secondary_text_default_material_light = 2131361867;

            // aapt resource value: 0x7f0a004c
            public const int secondary_text_disabled_material_dark = 2131361868;

            // aapt resource value: 0x7f0a004d
            public const int secondary_text_disabled_material_light = 2131361869;

            // aapt resource value: 0x7f0a004e
            public const int switch_thumb_disabled_material_dark = 2131361870;

            // aapt resource value: 0x7f0a004f
            public const int switch_thumb_disabled_material_light = 2131361871;

            // aapt resource value: 0x7f0a0120
            public const int switch_thumb_material_dark = 2131362080;

            // aapt resource value: 0x7f0a0121
            public const int switch_thumb_material_light = 2131362081;

            // aapt resource value: 0x7f0a0050
            public const int switch_thumb_normal_material_dark = 2131361872;

            // aapt resource value: 0x7f0a0051
            public const int switch_thumb_normal_material_light = 2131361873;

            // aapt resource value: 0x7f0a0052
            public const int tooltip_background_dark = 2131361874;

            // aapt resource value: 0x7f0a0053
            public const int tooltip_background_light = 2131361875;

            // aapt resource value: 0x7f0a0070
            public const int transparent = 2131361904;

            // aapt resource value: 0x7f0a0098
            public const int transparent_background = 2131361944;

            // aapt resource value: 0x7f0a006e
            public const int white = 2131361902;

            static Color() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Color() {
            }
        }
    }
}
#pragma warning restore 1591
