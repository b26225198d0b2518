#pragma warning disable 1591

[assembly: Android.Runtime.ResourceDesigner("Com.Brabebex.Resource", IsApplication=true)]

namespace Com.Brabebex {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Novell.MonoDroid.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		public static void UpdateIdValues() {
		}
		
		public Resource() {
		}
		
		public class Animation {
			
			// aapt resource value: 0x7f040000
			public const int GalleryItemGrow = 2130968576;
			
			private Animation() {
			}
		}
		
		public class Array {
			
			// aapt resource value: 0x7f060000
			public const int Gender = 2131099648;
			
			// aapt resource value: 0x7f060006
			public const int NotificationsOptions = 2131099654;
			
			// aapt resource value: 0x7f060001
			public const int Orientation = 2131099649;
			
			// aapt resource value: 0x7f060004
			public const int PhotoActions = 2131099652;
			
			// aapt resource value: 0x7f060003
			public const int PickPhoto = 2131099651;
			
			// aapt resource value: 0x7f060007
			public const int PrivateChatStrokes = 2131099655;
			
			// aapt resource value: 0x7f060009
			public const int ProfileBlockActions = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int ProfileBlockReportActions = 2131099658;
			
			// aapt resource value: 0x7f060002
			public const int RelationshipStatus = 2131099650;
			
			// aapt resource value: 0x7f060008
			public const int BrabebexEmailAddresses = 2131099656;
			
			// aapt resource value: 0x7f060005
			public const int WorkInBackgroundOptions = 2131099653;
			
			private Array() {
			}
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f01000a
			public const int behindFadeDegree = 2130771978;
			
			// aapt resource value: 0x7f010009
			public const int behindFadeEnabled = 2130771977;
			
			// aapt resource value: 0x7f010002
			public const int behindOffset = 2130771970;
			
			// aapt resource value: 0x7f010004
			public const int behindScrollScale = 2130771972;
			
			// aapt resource value: 0x7f010003
			public const int behindWidth = 2130771971;
			
			// aapt resource value: 0x7f01000c
			public const int selectorDrawable = 2130771980;
			
			// aapt resource value: 0x7f01000b
			public const int selectorEnabled = 2130771979;
			
			// aapt resource value: 0x7f010007
			public const int shadowDrawable = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int shadowWidth = 2130771976;
			
			// aapt resource value: 0x7f010005
			public const int touchModeAbove = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int touchModeBehind = 2130771974;
			
			// aapt resource value: 0x7f010000
			public const int viewAbove = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int viewBehind = 2130771969;
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f080010
			public const int action_bar_title_shadow = 2131230736;
			
			// aapt resource value: 0x7f08000f
			public const int action_bar_title_text = 2131230735;
			
			// aapt resource value: 0x7f08001b
			public const int action_bar_title_textview_dark = 2131230747;
			
			// aapt resource value: 0x7f08001c
			public const int action_bar_title_textview_shadow_dark = 2131230748;
			
			// aapt resource value: 0x7f08001e
			public const int action_bar_title_textview_shadow_upload = 2131230750;
			
			// aapt resource value: 0x7f08001d
			public const int action_bar_title_textview_upload = 2131230749;
			
			// aapt resource value: 0x7f080000
			public const int black = 2131230720;
			
			// aapt resource value: 0x7f08000c
			public const int dark_gray = 2131230732;
			
			// aapt resource value: 0x7f08000b
			public const int dark_silver = 2131230731;
			
			// aapt resource value: 0x7f080024
			public const int dialog_background = 2131230756;
			
			// aapt resource value: 0x7f080027
			public const int follow_button_shadow_color_blue = 2131230759;
			
			// aapt resource value: 0x7f080026
			public const int follow_button_shadow_color_green = 2131230758;
			
			// aapt resource value: 0x7f080001
			public const int gray = 2131230721;
			
			// aapt resource value: 0x7f080028
			public const int holo_blue_bright = 2131230760;
			
			// aapt resource value: 0x7f08002c
			public const int invite_gray_text = 2131230764;
			
			// aapt resource value: 0x7f080019
			public const int iosblue = 2131230745;
			
			// aapt resource value: 0x7f080005
			public const int light_gray = 2131230725;
			
			// aapt resource value: 0x7f08002b
			public const int lightgreen = 2131230763;
			
			// aapt resource value: 0x7f080016
			public const int link_color = 2131230742;
			
			// aapt resource value: 0x7f08001a
			public const int metadata_background = 2131230746;
			
			// aapt resource value: 0x7f080006
			public const int metadata_gray = 2131230726;
			
			// aapt resource value: 0x7f080008
			public const int on_viewfinder_label_background_color = 2131230728;
			
			// aapt resource value: 0x7f08002a
			public const int orange = 2131230762;
			
			// aapt resource value: 0x7f080015
			public const int row_divider = 2131230741;
			
			// aapt resource value: 0x7f080014
			public const int row_subtitle = 2131230740;
			
			// aapt resource value: 0x7f080013
			public const int row_title = 2131230739;
			
			// aapt resource value: 0x7f080011
			public const int row_user_name = 2131230737;
			
			// aapt resource value: 0x7f080012
			public const int row_user_username = 2131230738;
			
			// aapt resource value: 0x7f080007
			public const int silver = 2131230727;
			
			// aapt resource value: 0x7f080021
			public const int text_dialog_message = 2131230753;
			
			// aapt resource value: 0x7f080022
			public const int text_dialog_message_shadow = 2131230754;
			
			// aapt resource value: 0x7f080023
			public const int text_shadow_blue_button = 2131230755;
			
			// aapt resource value: 0x7f08000e
			public const int text_shadow_for_count_label_on_badge = 2131230734;
			
			// aapt resource value: 0x7f08000d
			public const int text_shadow_for_count_on_badge = 2131230733;
			
			// aapt resource value: 0x7f08001f
			public const int text_shadow_green_button = 2131230751;
			
			// aapt resource value: 0x7f080025
			public const int text_signup = 2131230757;
			
			// aapt resource value: 0x7f08000a
			public const int textview_location_foursquare = 2131230730;
			
			// aapt resource value: 0x7f080009
			public const int textview_location_user = 2131230729;
			
			// aapt resource value: 0x7f080017
			public const int timestamp_color = 2131230743;
			
			// aapt resource value: 0x7f080018
			public const int tmpAlmostBlack = 2131230744;
			
			// aapt resource value: 0x7f080003
			public const int tmpblue = 2131230723;
			
			// aapt resource value: 0x7f080020
			public const int transparent = 2131230752;
			
			// aapt resource value: 0x7f080029
			public const int transparent_background = 2131230761;
			
			// aapt resource value: 0x7f080004
			public const int white = 2131230724;
			
			// aapt resource value: 0x7f080002
			public const int yellow = 2131230722;
			
			private Color() {
			}
		}
		
		public class Dimension {
			
			// aapt resource value: 0x7f090004
			public const int ActionbarHomeWidth = 2131296260;
			
			// aapt resource value: 0x7f09000e
			public const int MenuBarHeight = 2131296270;
			
			// aapt resource value: 0x7f09000d
			public const int PrivateChatBigTextHeight = 2131296269;
			
			// aapt resource value: 0x7f09000c
			public const int PrivateChatMediumTextHeight = 2131296268;
			
			// aapt resource value: 0x7f090010
			public const int PrivateChatsAvatarHeight = 2131296272;
			
			// aapt resource value: 0x7f090011
			public const int PrivateChatsItemHeight = 2131296273;
			
			// aapt resource value: 0x7f09000b
			public const int ProfileBigTextHeight = 2131296267;
			
			// aapt resource value: 0x7f09000a
			public const int ProfileMediumTextHeight = 2131296266;
			
			// aapt resource value: 0x7f090005
			public const int SlidingMenuListPadding = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int SlidingMenuShadowWidth = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int StreamGalleryHeight = 2131296263;
			
			// aapt resource value: 0x7f09000f
			public const int StreamGalleryPlusMenuHeight = 2131296271;
			
			// aapt resource value: 0x7f090009
			public const int StreamGalleryTextMargin = 2131296265;
			
			// aapt resource value: 0x7f090008
			public const int StreamGalleryWithArrowHeight = 2131296264;
			
			// aapt resource value: 0x7f090002
			public const int menu_header_line = 2131296258;
			
			// aapt resource value: 0x7f090001
			public const int menu_header_padding_top = 2131296257;
			
			// aapt resource value: 0x7f090003
			public const int menu_icon_side = 2131296259;
			
			// aapt resource value: 0x7f090000
			public const int menu_item_padding = 2131296256;
			
			// aapt resource value: 0x7f090012
			public const int slidingmenu_offset = 2131296274;
			
			// aapt resource value: 0x7f090013
			public const int tutorial_preview_size = 2131296275;
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int alertdialogbackground = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int AlertDialogError = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int AlertDialogNoConnection = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int AlertDialogRegister = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int AlertDialogShortMessage = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int AppBackground = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int AppBackgroundPattern = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int AppEditBackground = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int AskPhoneCheck = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int AskPhoneMobilePhone = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int AskPhoneSkipButton = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int AskPhoneSkipButtonNormal = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int AskPhoneSkipButtonPressed = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int BackBackground = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int BackBackgroundNormal = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int BackBackgroundPressed = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int BackIcon = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int BigWhiteButton = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int BlackCorneredBack = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int BlackCorneredBackNormal = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int BlackCorneredBackPressed = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int buttonpressedsmall = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int buttonsmall = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int ChannelsDistIcon = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int ChannelsDistIconNormal = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int ChannelsDistIconSelected = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int ChannelsGlobe = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int ChannelsGlobeNormal = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int ChannelsGlobeSelected = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int ChannelsNotVisited = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int ChannelsUser = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int ChannelsUserNormal = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int ChannelsUserSelected = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int close = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int CommonListArrow = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int facebook_icon = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int GalleryBlockIcon = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int GallerySelectionItemArrow = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int GallerySelectionShape = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int GreenButton = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int greenbuttonnormal = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int greenbuttonpressed = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int ic_app_menu = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int Icon = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int InviteContactListViewItem = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int InviteFaceBookIcon = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int InviteFriendEmail = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int InviteFriendFacebook = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int InviteFriendFb = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int InviteFriendNoSpam = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int InviteFriendSms = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int InvitePhoneContacts = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int LoginButtonsBackground = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int LoginEditTextBackground = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int LoginEmailButton = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int LoginFacebookButton = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int LoginForgotPasswordButton = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int loginforgotpasswordnormal = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int loginforgotpasswordpressed = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int LoginGrayButton = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int logingraybuttonnormal = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int logingraybuttonpressed = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int LoginGreenButton = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int logingreenbuttonnormal = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int logingreenbuttonpressed = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int LoginRegisterButton = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int LoginRegisterButtonNormal = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int LoginRegisterButtonPressed = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int LoginTabLogin = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int logintabloginnormal = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int logintabloginselected = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int LoginTabSignUp = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int logintabsignupnormal = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int logintabsignupselected = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int LoginTabText = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int LoginTwitterButton = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int MenuIcon = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int MyProfileAddPhotoBack = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int MyProfileAddPhotoBackNormal = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int MyProfileAddPhotoBackPressed = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int MyProfileAddPhotoPlus = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int MyProfileAddPhotoPlusNormal = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int MyProfileAddPhotoPlusPressed = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int MyProfileAddPhotoTextColor = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int OrangeButton = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int orangebuttonnormal = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int orangebuttonpressed = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int PrivateChatPause = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int PrivateChatPauseNormal = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int PrivateChatPausePressed = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int PrivateChatPlay = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int PrivateChatPlayNormal = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int PrivateChatPlayPressed = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int PrivateChatRec1 = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int PrivateChatRec2 = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int PrivateChatRec3 = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int PrivateChatRec4 = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int PrivateChatRec5 = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int PrivateChatRec6 = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int PrivateChatRec7 = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int PrivateChatRec8 = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int PrivateChatsCenterButton = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int PrivateChatsCenterButtonNormal = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int PrivateChatsCenterButtonSelected = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int PrivateChatsItemMissedBack = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int PrivateChatsLeftButton = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int PrivateChatsLeftButtonNormal = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int PrivateChatsLeftButtonSelected = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int PrivateChatsRightButton = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int PrivateChatsRightButtonNormal = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int PrivateChatsRightButtonSelected = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int ProfileBlockBack = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int ProfileBlockBackPattern = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int ProfileBlockIcon = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int ProfileDefaultAvatar = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int RegisterBackground = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int RoundedTransparentButton = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int RoundedTransparentButtonNormal = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int RoundedTransparentButtonPressed = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int sample_0 = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int sample_1 = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int sample_2 = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int sample_3 = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int sample_4 = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int sample_5 = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int sample_6 = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int sample_7 = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int SettingsAboutIcon = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int SettingsLogOutIcon = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int SettingsSupportIcon = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int SlidingMenuChannels = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int SlidingMenuChannelsEvents = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int SlidingMenuChannelsSelected = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int SlidingMenuCurrentChanel = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int SlidingMenuCurrentChanelSelected = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int SlidingMenuFriends = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int SlidingMenuFriendsEvents = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int SlidingMenuFriendsSelected = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int SlidingMenuListBack = 2130837642;
			
			// aapt resource value: 0x7f02008b
			public const int SlidingMenuMyProfile = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int SlidingMenuMyProfileSelected = 2130837644;
			
			// aapt resource value: 0x7f02008d
			public const int SlidingMenuMyBrabebex = 2130837645;
			
			// aapt resource value: 0x7f02008e
			public const int SlidingMenuMyBrabebexSelected = 2130837646;
			
			// aapt resource value: 0x7f02008f
			public const int SlidingMenuPeopleNearby = 2130837647;
			
			// aapt resource value: 0x7f020090
			public const int SlidingMenuPeopleNearbySelected = 2130837648;
			
			// aapt resource value: 0x7f020091
			public const int SlidingMenuPrivateChats = 2130837649;
			
			// aapt resource value: 0x7f020092
			public const int SlidingMenuPrivateChatsEvent = 2130837650;
			
			// aapt resource value: 0x7f020093
			public const int SlidingMenuPrivateChatsSelected = 2130837651;
			
			// aapt resource value: 0x7f020094
			public const int SlidingMenuSettings = 2130837652;
			
			// aapt resource value: 0x7f020095
			public const int SlidingMenuSettingsSelected = 2130837653;
			
			// aapt resource value: 0x7f020096
			public const int SplashBackground = 2130837654;
			
			// aapt resource value: 0x7f020097
			public const int StreamDiscardButton = 2130837655;
			
			// aapt resource value: 0x7f020098
			public const int StreamDiscardButtonNormal = 2130837656;
			
			// aapt resource value: 0x7f020099
			public const int StreamDiscardButtonPressed = 2130837657;
			
			// aapt resource value: 0x7f02009a
			public const int StreamEditProfileButton = 2130837658;
			
			// aapt resource value: 0x7f02009b
			public const int StreamEditProfileButtonNormal = 2130837659;
			
			// aapt resource value: 0x7f02009c
			public const int StreamEditProfileButtonPressed = 2130837660;
			
			// aapt resource value: 0x7f02009d
			public const int StreamMicro = 2130837661;
			
			// aapt resource value: 0x7f02009e
			public const int StreamNameBackground = 2130837662;
			
			// aapt resource value: 0x7f02009f
			public const int StreamPauseButton = 2130837663;
			
			// aapt resource value: 0x7f0200a0
			public const int StreamPauseButtonNormal = 2130837664;
			
			// aapt resource value: 0x7f0200a1
			public const int StreamPauseButtonPressed = 2130837665;
			
			// aapt resource value: 0x7f0200a2
			public const int StreamPeopleNearby = 2130837666;
			
			// aapt resource value: 0x7f0200a3
			public const int StreamPlayButton = 2130837667;
			
			// aapt resource value: 0x7f0200a4
			public const int StreamPlayButtonNormal = 2130837668;
			
			// aapt resource value: 0x7f0200a5
			public const int StreamPlayButtonPressed = 2130837669;
			
			// aapt resource value: 0x7f0200a6
			public const int streamslidinggreen = 2130837670;
			
			// aapt resource value: 0x7f0200a7
			public const int StreamSlidingGreen2 = 2130837671;
			
			// aapt resource value: 0x7f0200a8
			public const int streamslidingred = 2130837672;
			
			// aapt resource value: 0x7f0200a9
			public const int StreamSlidingRed2 = 2130837673;
			
			// aapt resource value: 0x7f0200aa
			public const int StreamStartChatButton = 2130837674;
			
			// aapt resource value: 0x7f0200ab
			public const int StreamStartChatButtonNormal = 2130837675;
			
			// aapt resource value: 0x7f0200ac
			public const int StreamStartChatButtonPressed = 2130837676;
			
			// aapt resource value: 0x7f0200ad
			public const int StreamThanksForRegistrationArrow = 2130837677;
			
			// aapt resource value: 0x7f0200ae
			public const int StreamThanksForRegistrationBack = 2130837678;
			
			// aapt resource value: 0x7f0200af
			public const int StreamUser = 2130837679;
			
			// aapt resource value: 0x7f0200b0
			public const int StreamUserProfileButton = 2130837680;
			
			// aapt resource value: 0x7f0200b1
			public const int StreamUserProfileButtonNormal = 2130837681;
			
			// aapt resource value: 0x7f0200b2
			public const int StreamUserProfileButtonPressed = 2130837682;
			
			// aapt resource value: 0x7f0200b3
			public const int TransparentButton = 2130837683;
			
			// aapt resource value: 0x7f0200b4
			public const int TransparentButtonNormal = 2130837684;
			
			// aapt resource value: 0x7f0200b5
			public const int TransparentButtonPressed = 2130837685;
			
			// aapt resource value: 0x7f0200b6
			public const int TutorialDownArrow = 2130837686;
			
			// aapt resource value: 0x7f0200b7
			public const int TutorialFace1 = 2130837687;
			
			// aapt resource value: 0x7f0200b8
			public const int TutorialFace2 = 2130837688;
			
			// aapt resource value: 0x7f0200b9
			public const int TutorialFace3 = 2130837689;
			
			// aapt resource value: 0x7f0200ba
			public const int TutorialFace4 = 2130837690;
			
			// aapt resource value: 0x7f0200bb
			public const int TutorialFace5 = 2130837691;
			
			// aapt resource value: 0x7f0200bc
			public const int TutorialFace5Big = 2130837692;
			
			// aapt resource value: 0x7f0200bd
			public const int TutorialFinal = 2130837693;
			
			// aapt resource value: 0x7f0200be
			public const int tutorialrecordbutton = 2130837694;
			
			// aapt resource value: 0x7f0200bf
			public const int TutorialRecordMic = 2130837695;
			
			// aapt resource value: 0x7f0200c0
			public const int TutorialUpArrow = 2130837696;
			
			// aapt resource value: 0x7f0200c1
			public const int TutorialUpArrows = 2130837697;
			
			// aapt resource value: 0x7f0200c2
			public const int WhiteButtonBottom = 2130837698;
			
			// aapt resource value: 0x7f0200c3
			public const int WhiteButtonBottomNormal = 2130837699;
			
			// aapt resource value: 0x7f0200c4
			public const int WhiteButtonBottomPressed = 2130837700;
			
			// aapt resource value: 0x7f0200c5
			public const int WhiteButtonTop = 2130837701;
			
			// aapt resource value: 0x7f0200c6
			public const int WhiteButtonTopNormal = 2130837702;
			
			// aapt resource value: 0x7f0200c7
			public const int WhiteButtonTopPressed = 2130837703;
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f0700b8
			public const int AboutLayout = 2131165368;
			
			// aapt resource value: 0x7f070006
			public const int AlertDialogIcon = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int AlertDialogMessage = 2131165191;
			
			// aapt resource value: 0x7f07000b
			public const int AlertDialogNegativeButton = 2131165195;
			
			// aapt resource value: 0x7f070008
			public const int AlertDialogPositive1Button = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int AlertDialogPositive2Button = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public const int AlertDialogPositive3Button = 2131165194;
			
			// aapt resource value: 0x7f070004
			public const int AlertDialogRoot = 2131165188;
			
			// aapt resource value: 0x7f070005
			public const int AlertDialogTitle = 2131165189;
			
			// aapt resource value: 0x7f070010
			public const int AskPhoneCheckImage = 2131165200;
			
			// aapt resource value: 0x7f07000f
			public const int AskPhoneNumberEdit = 2131165199;
			
			// aapt resource value: 0x7f070011
			public const int AskPhoneOkButton = 2131165201;
			
			// aapt resource value: 0x7f070012
			public const int AskPhoneSkipButton = 2131165202;
			
			// aapt resource value: 0x7f070013
			public const int CameraPreviewRootView = 2131165203;
			
			// aapt resource value: 0x7f07002b
			public const int ChannelItemChannelName = 2131165227;
			
			// aapt resource value: 0x7f070027
			public const int ChannelItemDistIcon = 2131165223;
			
			// aapt resource value: 0x7f070026
			public const int ChannelItemDistLayout = 2131165222;
			
			// aapt resource value: 0x7f070028
			public const int ChannelItemDistText = 2131165224;
			
			// aapt resource value: 0x7f070029
			public const int ChannelItemGlobeIcon = 2131165225;
			
			// aapt resource value: 0x7f07002a
			public const int ChannelItemNotVisited = 2131165226;
			
			// aapt resource value: 0x7f07002c
			public const int ChannelItemUsersCount = 2131165228;
			
			// aapt resource value: 0x7f070030
			public const int ChannelUsersBackButton = 2131165232;
			
			// aapt resource value: 0x7f070031
			public const int ChannelUsersChannelNameView = 2131165233;
			
			// aapt resource value: 0x7f07002e
			public const int ChannelUsersGridView = 2131165230;
			
			// aapt resource value: 0x7f07002f
			public const int ChannelUsersLoadingProgress = 2131165231;
			
			// aapt resource value: 0x7f07002d
			public const int ChannelUsersRootView = 2131165229;
			
			// aapt resource value: 0x7f07001f
			public const int ChannelsAvailableButton = 2131165215;
			
			// aapt resource value: 0x7f07001e
			public const int ChannelsFilterLayout = 2131165214;
			
			// aapt resource value: 0x7f070023
			public const int ChannelsInviteFriendButton = 2131165219;
			
			// aapt resource value: 0x7f070024
			public const int ChannelsInviteFriendText = 2131165220;
			
			// aapt resource value: 0x7f070022
			public const int ChannelsListView = 2131165218;
			
			// aapt resource value: 0x7f070020
			public const int ChannelsLockedButton = 2131165216;
			
			// aapt resource value: 0x7f070019
			public const int ChannelsMenuLayout = 2131165209;
			
			// aapt resource value: 0x7f070021
			public const int ChannelsProgressBar = 2131165217;
			
			// aapt resource value: 0x7f07001b
			public const int CommonMenuButton = 2131165211;
			
			// aapt resource value: 0x7f07001c
			public const int CommonMissedBitsCountText = 2131165212;
			
			// aapt resource value: 0x7f07000c
			public const int CommonRootView = 2131165196;
			
			// aapt resource value: 0x7f070025
			public const int CommonSlidingGreen2Image = 2131165221;
			
			// aapt resource value: 0x7f07001a
			public const int CommonSlidingGreenImage = 2131165210;
			
			// aapt resource value: 0x7f070041
			public const int ContactImage = 2131165249;
			
			// aapt resource value: 0x7f070044
			public const int ContactInfo = 2131165252;
			
			// aapt resource value: 0x7f070042
			public const int ContactName = 2131165250;
			
			// aapt resource value: 0x7f070033
			public const int ContactsBackButton = 2131165235;
			
			// aapt resource value: 0x7f070034
			public const int ContactsListView = 2131165236;
			
			// aapt resource value: 0x7f070032
			public const int ContactsMenuLayout = 2131165234;
			
			// aapt resource value: 0x7f07005c
			public const int Content = 2131165276;
			
			// aapt resource value: 0x7f0700b3
			public const int CurrentBackgroundStatus = 2131165363;
			
			// aapt resource value: 0x7f0700b5
			public const int CurrentNotificationsStatus = 2131165365;
			
			// aapt resource value: 0x7f07003d
			public const int EmailSampleLabel = 2131165245;
			
			// aapt resource value: 0x7f070037
			public const int EnableLocationsNegativeButton = 2131165239;
			
			// aapt resource value: 0x7f070036
			public const int EnableLocationsPositiveButton = 2131165238;
			
			// aapt resource value: 0x7f07003c
			public const int GalleryItemBlockImage = 2131165244;
			
			// aapt resource value: 0x7f070038
			public const int GalleryItemImage = 2131165240;
			
			// aapt resource value: 0x7f07003b
			public const int GallerySelectionArrowImage = 2131165243;
			
			// aapt resource value: 0x7f070039
			public const int GallerySelectionItemImage = 2131165241;
			
			// aapt resource value: 0x7f07003a
			public const int GalleryTimeText = 2131165242;
			
			// aapt resource value: 0x7f0700bf
			public const int InvisibleButton = 2131165375;
			
			// aapt resource value: 0x7f070040
			public const int InviteBackButton = 2131165248;
			
			// aapt resource value: 0x7f070047
			public const int InviteTypeButton = 2131165255;
			
			// aapt resource value: 0x7f07003e
			public const int InviteWithFacebook = 2131165246;
			
			// aapt resource value: 0x7f07003f
			public const int InviteWithPhonebook = 2131165247;
			
			// aapt resource value: 0x7f0700ef
			public const int LayoutLeftPanel = 2131165423;
			
			// aapt resource value: 0x7f0700ee
			public const int LayoutMainPanel = 2131165422;
			
			// aapt resource value: 0x7f070048
			public const int LocationLogEditText = 2131165256;
			
			// aapt resource value: 0x7f07005b
			public const int LoginBackButton = 2131165275;
			
			// aapt resource value: 0x7f070059
			public const int LoginForgotPasswordButton = 2131165273;
			
			// aapt resource value: 0x7f070056
			public const int LoginLoginEmailEdit = 2131165270;
			
			// aapt resource value: 0x7f070055
			public const int LoginLoginEmailLayout = 2131165269;
			
			// aapt resource value: 0x7f070058
			public const int LoginLoginEmailOkButton = 2131165272;
			
			// aapt resource value: 0x7f070057
			public const int LoginLoginPasswordEdit = 2131165271;
			
			// aapt resource value: 0x7f07004a
			public const int LoginLoginTabButton = 2131165258;
			
			// aapt resource value: 0x7f07005a
			public const int LoginRegisterLinksText = 2131165274;
			
			// aapt resource value: 0x7f07004e
			public const int LoginSignUpEmailButton = 2131165262;
			
			// aapt resource value: 0x7f070053
			public const int LoginSignUpEmailCancelButton = 2131165267;
			
			// aapt resource value: 0x7f070050
			public const int LoginSignUpEmailEdit = 2131165264;
			
			// aapt resource value: 0x7f07004f
			public const int LoginSignUpEmailLayout = 2131165263;
			
			// aapt resource value: 0x7f070054
			public const int LoginSignUpEmailOkButton = 2131165268;
			
			// aapt resource value: 0x7f07004c
			public const int LoginSignUpFacebookButton = 2131165260;
			
			// aapt resource value: 0x7f07004b
			public const int LoginSignUpMainLayout = 2131165259;
			
			// aapt resource value: 0x7f070051
			public const int LoginSignUpNameEdit = 2131165265;
			
			// aapt resource value: 0x7f070052
			public const int LoginSignUpPasswordEdit = 2131165266;
			
			// aapt resource value: 0x7f070049
			public const int LoginSignUpTabButton = 2131165257;
			
			// aapt resource value: 0x7f07004d
			public const int LoginSignUpTwitterButton = 2131165261;
			
			// aapt resource value: 0x7f0700bc
			public const int LogoutLayout = 2131165372;
			
			// aapt resource value: 0x7f0700be
			public const int LogoutTextView = 2131165374;
			
			// aapt resource value: 0x7f07006b
			public const int MyProfileAboutMeText = 2131165291;
			
			// aapt resource value: 0x7f07006a
			public const int MyProfileAboutMeTitleText = 2131165290;
			
			// aapt resource value: 0x7f07005f
			public const int MyProfileAddPhotoButton = 2131165279;
			
			// aapt resource value: 0x7f07006d
			public const int MyProfileBackButton = 2131165293;
			
			// aapt resource value: 0x7f070063
			public const int MyProfileDateOfBirthLayout = 2131165283;
			
			// aapt resource value: 0x7f070064
			public const int MyProfileDateOfBirthText = 2131165284;
			
			// aapt resource value: 0x7f070060
			public const int MyProfileEmailText = 2131165280;
			
			// aapt resource value: 0x7f07005e
			public const int MyProfileGallery = 2131165278;
			
			// aapt resource value: 0x7f070061
			public const int MyProfileGenderLayout = 2131165281;
			
			// aapt resource value: 0x7f070062
			public const int MyProfileGenderText = 2131165282;
			
			// aapt resource value: 0x7f07005d
			public const int MyProfileNameText = 2131165277;
			
			// aapt resource value: 0x7f070069
			public const int MyProfilePhoneNumberText = 2131165289;
			
			// aapt resource value: 0x7f070065
			public const int MyProfileRelationshipStatusLayout = 2131165285;
			
			// aapt resource value: 0x7f070066
			public const int MyProfileRelationshipStatusText = 2131165286;
			
			// aapt resource value: 0x7f07006c
			public const int MyProfileSaveChangesButton = 2131165292;
			
			// aapt resource value: 0x7f070067
			public const int MyProfileSexualOrientationLayout = 2131165287;
			
			// aapt resource value: 0x7f070068
			public const int MyProfileSexualOrientationText = 2131165288;
			
			// aapt resource value: 0x7f0700b4
			public const int NotificationsLayout = 2131165364;
			
			// aapt resource value: 0x7f070078
			public const int PrivateChatBackButton = 2131165304;
			
			// aapt resource value: 0x7f070075
			public const int PrivateChatBottomButton = 2131165301;
			
			// aapt resource value: 0x7f070073
			public const int PrivateChatButtonsLayout = 2131165299;
			
			// aapt resource value: 0x7f070077
			public const int PrivateChatFrameLayout = 2131165303;
			
			// aapt resource value: 0x7f070083
			public const int PrivateChatItemCurBitImage = 2131165315;
			
			// aapt resource value: 0x7f070084
			public const int PrivateChatItemCurPlayImage = 2131165316;
			
			// aapt resource value: 0x7f070085
			public const int PrivateChatItemOppBitImage = 2131165317;
			
			// aapt resource value: 0x7f070086
			public const int PrivateChatItemOppPlayImage = 2131165318;
			
			// aapt resource value: 0x7f07007f
			public const int PrivateChatItemTimeAgoLayout = 2131165311;
			
			// aapt resource value: 0x7f070081
			public const int PrivateChatItemTimeAgoText = 2131165313;
			
			// aapt resource value: 0x7f070080
			public const int PrivateChatItemView1 = 2131165312;
			
			// aapt resource value: 0x7f070082
			public const int PrivateChatItemView2 = 2131165314;
			
			// aapt resource value: 0x7f07006f
			public const int PrivateChatListView = 2131165295;
			
			// aapt resource value: 0x7f070076
			public const int PrivateChatLoadingProgressBar = 2131165302;
			
			// aapt resource value: 0x7f070074
			public const int PrivateChatRecordButton = 2131165300;
			
			// aapt resource value: 0x7f070070
			public const int PrivateChatRecordingLayout = 2131165296;
			
			// aapt resource value: 0x7f070071
			public const int PrivateChatRecordingTimeText = 2131165297;
			
			// aapt resource value: 0x7f070072
			public const int PrivateChatRecordingView = 2131165298;
			
			// aapt resource value: 0x7f07006e
			public const int PrivateChatRootView = 2131165294;
			
			// aapt resource value: 0x7f07007e
			public const int PrivateChatUserImage = 2131165310;
			
			// aapt resource value: 0x7f07007d
			public const int PrivateChatUserNameText = 2131165309;
			
			// aapt resource value: 0x7f07007c
			public const int PrivateChatUserPlaceText = 2131165308;
			
			// aapt resource value: 0x7f070079
			public const int PrivateChatView1 = 2131165305;
			
			// aapt resource value: 0x7f07007a
			public const int PrivateChatView2 = 2131165306;
			
			// aapt resource value: 0x7f07007b
			public const int PrivateChatView3 = 2131165307;
			
			// aapt resource value: 0x7f07008e
			public const int PrivateChatsItemLastBitTime = 2131165326;
			
			// aapt resource value: 0x7f07008f
			public const int PrivateChatsItemMissedBits = 2131165327;
			
			// aapt resource value: 0x7f070090
			public const int PrivateChatsItemNoChats = 2131165328;
			
			// aapt resource value: 0x7f07008c
			public const int PrivateChatsItemUserAvatar = 2131165324;
			
			// aapt resource value: 0x7f07008b
			public const int PrivateChatsItemUserInfoLayout = 2131165323;
			
			// aapt resource value: 0x7f07008d
			public const int PrivateChatsItemUserName = 2131165325;
			
			// aapt resource value: 0x7f070089
			public const int PrivateChatsListView = 2131165321;
			
			// aapt resource value: 0x7f070088
			public const int PrivateChatsMenuLayout = 2131165320;
			
			// aapt resource value: 0x7f07008a
			public const int PrivateChatsProgressBar = 2131165322;
			
			// aapt resource value: 0x7f070087
			public const int PrivateChatsRootView = 2131165319;
			
			// aapt resource value: 0x7f0700a2
			public const int ProfileAboutMeText = 2131165346;
			
			// aapt resource value: 0x7f0700a1
			public const int ProfileAboutMeTitleText = 2131165345;
			
			// aapt resource value: 0x7f070096
			public const int ProfileAgeText = 2131165334;
			
			// aapt resource value: 0x7f0700a4
			public const int ProfileBackButton = 2131165348;
			
			// aapt resource value: 0x7f07009c
			public const int ProfileBitsCountText = 2131165340;
			
			// aapt resource value: 0x7f07009d
			public const int ProfileBitsCountTitleText = 2131165341;
			
			// aapt resource value: 0x7f0700a9
			public const int ProfileBlockButton = 2131165353;
			
			// aapt resource value: 0x7f0700a8
			public const int ProfileBlockLayout = 2131165352;
			
			// aapt resource value: 0x7f07009b
			public const int ProfileDistanceText = 2131165339;
			
			// aapt resource value: 0x7f0700a3
			public const int ProfileEditProfileButton = 2131165347;
			
			// aapt resource value: 0x7f070095
			public const int ProfileFloatingLayout = 2131165333;
			
			// aapt resource value: 0x7f070092
			public const int ProfileFrameLayout = 2131165330;
			
			// aapt resource value: 0x7f0700a0
			public const int ProfileGallery = 2131165344;
			
			// aapt resource value: 0x7f0700ad
			public const int ProfileGalleryIsDefaultImage = 2131165357;
			
			// aapt resource value: 0x7f0700ab
			public const int ProfileGalleryItemImage = 2131165355;
			
			// aapt resource value: 0x7f07009f
			public const int ProfileGalleryLayout = 2131165343;
			
			// aapt resource value: 0x7f0700ac
			public const int ProfileGallerySelectionItemImage = 2131165356;
			
			// aapt resource value: 0x7f070098
			public const int ProfileOrientationText = 2131165336;
			
			// aapt resource value: 0x7f07009a
			public const int ProfilePlaceText = 2131165338;
			
			// aapt resource value: 0x7f070099
			public const int ProfileRelationshipStatusText = 2131165337;
			
			// aapt resource value: 0x7f070091
			public const int ProfileRootView = 2131165329;
			
			// aapt resource value: 0x7f07009e
			public const int ProfileStartChatButton = 2131165342;
			
			// aapt resource value: 0x7f0700aa
			public const int ProfileUnblockButton = 2131165354;
			
			// aapt resource value: 0x7f070093
			public const int ProfileUserImage = 2131165331;
			
			// aapt resource value: 0x7f070094
			public const int ProfileUserImageProgress = 2131165332;
			
			// aapt resource value: 0x7f0700a5
			public const int ProfileUserNameLayout = 2131165349;
			
			// aapt resource value: 0x7f0700a6
			public const int ProfileUserNameText = 2131165350;
			
			// aapt resource value: 0x7f0700a7
			public const int ProfileUserPlaceText = 2131165351;
			
			// aapt resource value: 0x7f070097
			public const int ProfileYearsText = 2131165335;
			
			// aapt resource value: 0x7f070002
			public const int SelectedView = 2131165186;
			
			// aapt resource value: 0x7f070046
			public const int SelectorText = 2131165254;
			
			// aapt resource value: 0x7f070045
			public const int SendInviteCheckBox = 2131165253;
			
			// aapt resource value: 0x7f070035
			public const int SendInvitesButton = 2131165237;
			
			// aapt resource value: 0x7f0700ae
			public const int SettingsBackButton = 2131165358;
			
			// aapt resource value: 0x7f0700c2
			public const int SlidingMenuContent = 2131165378;
			
			// aapt resource value: 0x7f0700c1
			public const int SlidingMenuMain = 2131165377;
			
			// aapt resource value: 0x7f0700c0
			public const int SlidingMenuRootView = 2131165376;
			
			// aapt resource value: 0x7f0700c3
			public const int SlidingMenuRowIcon = 2131165379;
			
			// aapt resource value: 0x7f0700c5
			public const int SlidingMenuRowMissedBits = 2131165381;
			
			// aapt resource value: 0x7f0700c4
			public const int SlidingMenuRowTitle = 2131165380;
			
			// aapt resource value: 0x7f0700c6
			public const int SplashRootView = 2131165382;
			
			// aapt resource value: 0x7f0700db
			public const int StreamBitsGallery = 2131165403;
			
			// aapt resource value: 0x7f0700d9
			public const int StreamBottomButton = 2131165401;
			
			// aapt resource value: 0x7f0700d7
			public const int StreamButtonsLayout = 2131165399;
			
			// aapt resource value: 0x7f0700ca
			public const int StreamChannelUsersButton = 2131165386;
			
			// aapt resource value: 0x7f07001d
			public const int StreamChatNameText = 2131165213;
			
			// aapt resource value: 0x7f0700d3
			public const int StreamEditProfileButton = 2131165395;
			
			// aapt resource value: 0x7f0700da
			public const int StreamGalleryLayout = 2131165402;
			
			// aapt resource value: 0x7f0700cd
			public const int StreamLayout = 2131165389;
			
			// aapt resource value: 0x7f0700c8
			public const int StreamMenuLayout = 2131165384;
			
			// aapt resource value: 0x7f0700c9
			public const int StreamMenuNameLayout = 2131165385;
			
			// aapt resource value: 0x7f0700cb
			public const int StreamPeopleInCountText = 2131165387;
			
			// aapt resource value: 0x7f0700cc
			public const int StreamProgressBar = 2131165388;
			
			// aapt resource value: 0x7f0700d8
			public const int StreamRecordButton = 2131165400;
			
			// aapt resource value: 0x7f0700d4
			public const int StreamRecordingLayout = 2131165396;
			
			// aapt resource value: 0x7f0700d5
			public const int StreamRecordingTimeText = 2131165397;
			
			// aapt resource value: 0x7f0700d6
			public const int StreamRecordingView = 2131165398;
			
			// aapt resource value: 0x7f0700c7
			public const int StreamRootView = 2131165383;
			
			// aapt resource value: 0x7f0700d1
			public const int StreamStartChatButton = 2131165393;
			
			// aapt resource value: 0x7f0700dc
			public const int StreamStreamPausedText = 2131165404;
			
			// aapt resource value: 0x7f0700dd
			public const int StreamStreamResumedText = 2131165405;
			
			// aapt resource value: 0x7f0700de
			public const int StreamThanksForRegistrationLayout = 2131165406;
			
			// aapt resource value: 0x7f0700cf
			public const int StreamUserImage = 2131165391;
			
			// aapt resource value: 0x7f0700ce
			public const int StreamUserLayout = 2131165390;
			
			// aapt resource value: 0x7f0700d0
			public const int StreamUserNameText = 2131165392;
			
			// aapt resource value: 0x7f0700d2
			public const int StreamUserProfileButton = 2131165394;
			
			// aapt resource value: 0x7f0700ba
			public const int SupportLayout = 2131165370;
			
			// aapt resource value: 0x7f070018
			public const int SwitchCameraButton = 2131165208;
			
			// aapt resource value: 0x7f070017
			public const int TakePictureButton = 2131165207;
			
			// aapt resource value: 0x7f0700e0
			public const int TutorialBitsGallery = 2131165408;
			
			// aapt resource value: 0x7f0700ec
			public const int TutorialIndicator = 2131165420;
			
			// aapt resource value: 0x7f0700ea
			public const int TutorialMainRootView = 2131165418;
			
			// aapt resource value: 0x7f0700eb
			public const int TutorialPager = 2131165419;
			
			// aapt resource value: 0x7f0700df
			public const int TutorialRootView = 2131165407;
			
			// aapt resource value: 0x7f0700ed
			public const int TutorialSkipButton = 2131165421;
			
			// aapt resource value: 0x7f0700e4
			public const int TutorialStep1Arrows = 2131165412;
			
			// aapt resource value: 0x7f0700e5
			public const int TutorialStep1Text = 2131165413;
			
			// aapt resource value: 0x7f0700e6
			public const int TutorialStep2Arrow = 2131165414;
			
			// aapt resource value: 0x7f0700e7
			public const int TutorialStep2Text = 2131165415;
			
			// aapt resource value: 0x7f0700e2
			public const int TutorialStep3Arrow = 2131165410;
			
			// aapt resource value: 0x7f0700e1
			public const int TutorialStep3Button = 2131165409;
			
			// aapt resource value: 0x7f0700e3
			public const int TutorialStep3Text = 2131165411;
			
			// aapt resource value: 0x7f0700e9
			public const int TutorialStep4Image = 2131165417;
			
			// aapt resource value: 0x7f0700e8
			public const int TutorialStep4Text = 2131165416;
			
			// aapt resource value: 0x7f0700b6
			public const int WiFiLayout = 2131165366;
			
			// aapt resource value: 0x7f0700b7
			public const int WiFiOnlyCheckbox = 2131165367;
			
			// aapt resource value: 0x7f0700b0
			public const int WorkInBackgroundLayout = 2131165360;
			
			// aapt resource value: 0x7f070003
			public const int aboutWebView = 2131165187;
			
			// aapt resource value: 0x7f070015
			public const int camera_frag = 2131165205;
			
			// aapt resource value: 0x7f070001
			public const int fullscreen = 2131165185;
			
			// aapt resource value: 0x7f07000e
			public const int imageView1 = 2131165198;
			
			// aapt resource value: 0x7f0700b1
			public const int imageView2 = 2131165361;
			
			// aapt resource value: 0x7f0700b9
			public const int imageView3 = 2131165369;
			
			// aapt resource value: 0x7f0700bb
			public const int imageView4 = 2131165371;
			
			// aapt resource value: 0x7f0700bd
			public const int imageView5 = 2131165373;
			
			// aapt resource value: 0x7f070043
			public const int label = 2131165251;
			
			// aapt resource value: 0x7f07000d
			public const int linearLayout1 = 2131165197;
			
			// aapt resource value: 0x7f070016
			public const int linearLayout2 = 2131165206;
			
			// aapt resource value: 0x7f070000
			public const int margin = 2131165184;
			
			// aapt resource value: 0x7f0700f0
			public const int menu_frame = 2131165424;
			
			// aapt resource value: 0x7f0700f1
			public const int panels_space = 2131165425;
			
			// aapt resource value: 0x7f070014
			public const int previewLayout = 2131165204;
			
			// aapt resource value: 0x7f0700af
			public const int scrollView1 = 2131165359;
			
			// aapt resource value: 0x7f0700b2
			public const int textView1 = 2131165362;
			
			private Id() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int About = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int AlertDialog = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int AskPhone = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int CameraPreview = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int Channels = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int ChannelsListItem = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int ChannelUsers = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int Contacts = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int EnableLocationsDialog = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int GalleryItem = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int Invite = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int InviteContactRow = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int InviteSelectorRow = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int InviteTypeRowLayout = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int LocationLog = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int Login = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int Main = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int MyProfile = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int PrivateChat = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int PrivateChatListHeader = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int PrivateChatListItem = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int PrivateChats = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int PrivateChatsListItem = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int Profile = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int ProfileGalleryItem = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int Settings = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int SlidingMenu = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int SlidingMenuLayout = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int SlidingMenuMain = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int SlidingMenuRow = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int Splash = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int Stream = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int Tutorial = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int TutorialMain = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int Users = 2130903074;
			
			private Layout() {
			}
		}
		
		public class Raw {
			
			// aapt resource value: 0x7f050000
			public const int About = 2131034112;
			
			private Raw() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f0a0014
			public const int AlertDialogChannelIsLockedMessage = 2131361812;
			
			// aapt resource value: 0x7f0a0015
			public const int AlertDialogChannelIsLockedPositiveButton = 2131361813;
			
			// aapt resource value: 0x7f0a0013
			public const int AlertDialogChannelIsLockedTitle = 2131361811;
			
			// aapt resource value: 0x7f0a0010
			public const int AlertDialogCommonErrorTitle = 2131361808;
			
			// aapt resource value: 0x7f0a0012
			public const int AlertDialogCommonNegativeButton = 2131361810;
			
			// aapt resource value: 0x7f0a0011
			public const int AlertDialogCommonPositiveButton = 2131361809;
			
			// aapt resource value: 0x7f0a000e
			public const int AlertDialogFailedToSendBitMessage = 2131361806;
			
			// aapt resource value: 0x7f0a000f
			public const int AlertDialogFailedToSendBitPositiveButton = 2131361807;
			
			// aapt resource value: 0x7f0a000d
			public const int AlertDialogFailedToSendBitTitle = 2131361805;
			
			// aapt resource value: 0x7f0a000b
			public const int AlertDialogNoConnectionMessage = 2131361803;
			
			// aapt resource value: 0x7f0a000c
			public const int AlertDialogNoConnectionPositiveButton = 2131361804;
			
			// aapt resource value: 0x7f0a000a
			public const int AlertDialogNoConnectionTitle = 2131361802;
			
			// aapt resource value: 0x7f0a0004
			public const int AlertDialogRegisterMessage = 2131361796;
			
			// aapt resource value: 0x7f0a0006
			public const int AlertDialogRegisterNegativeButton = 2131361798;
			
			// aapt resource value: 0x7f0a0005
			public const int AlertDialogRegisterPositiveButton = 2131361797;
			
			// aapt resource value: 0x7f0a0003
			public const int AlertDialogRegisterTitle = 2131361795;
			
			// aapt resource value: 0x7f0a0008
			public const int AlertDialogShortMessageMessage = 2131361800;
			
			// aapt resource value: 0x7f0a0009
			public const int AlertDialogShortMessagePositiveButton = 2131361801;
			
			// aapt resource value: 0x7f0a0007
			public const int AlertDialogShortMessageTitle = 2131361799;
			
			// aapt resource value: 0x7f0a0002
			public const int AppLang = 2131361794;
			
			// aapt resource value: 0x7f0a0000
			public const int AppName = 2131361792;
			
			// aapt resource value: 0x7f0a00b3
			public const int AskPhoneBodyDescription = 2131361971;
			
			// aapt resource value: 0x7f0a00b2
			public const int AskPhoneBodyHeader = 2131361970;
			
			// aapt resource value: 0x7f0a00b7
			public const int AskPhoneFailedToUpdateProfileText = 2131361975;
			
			// aapt resource value: 0x7f0a00b4
			public const int AskPhoneNumberNotEnteredText = 2131361972;
			
			// aapt resource value: 0x7f0a00b5
			public const int AskPhoneNumberNotValidText = 2131361973;
			
			// aapt resource value: 0x7f0a00b1
			public const int AskPhoneOkButton = 2131361969;
			
			// aapt resource value: 0x7f0a00b0
			public const int AskPhoneSkipButton = 2131361968;
			
			// aapt resource value: 0x7f0a00af
			public const int AskPhoneTitle = 2131361967;
			
			// aapt resource value: 0x7f0a00b6
			public const int AskPhoneUpdatingProfileText = 2131361974;
			
			// aapt resource value: 0x7f0a00a1
			public const int CameraPreviewSwitchCameraText = 2131361953;
			
			// aapt resource value: 0x7f0a00a0
			public const int CameraPreviewTakePictureText = 2131361952;
			
			// aapt resource value: 0x7f0a0017
			public const int ChannelUsersFailedToUpdateText = 2131361815;
			
			// aapt resource value: 0x7f0a0016
			public const int ChannelUsersMenuText = 2131361814;
			
			// aapt resource value: 0x7f0a006a
			public const int ChannelsAvailableChannelsText = 2131361898;
			
			// aapt resource value: 0x7f0a006d
			public const int ChannelsDistanceKmText = 2131361901;
			
			// aapt resource value: 0x7f0a006c
			public const int ChannelsDistanceText = 2131361900;
			
			// aapt resource value: 0x7f0a0069
			public const int ChannelsInviteButtonText = 2131361897;
			
			// aapt resource value: 0x7f0a0067
			public const int ChannelsInviteFriendButtonText = 2131361895;
			
			// aapt resource value: 0x7f0a006b
			public const int ChannelsLockedChannelsText = 2131361899;
			
			// aapt resource value: 0x7f0a0066
			public const int ChannelsMenuText = 2131361894;
			
			// aapt resource value: 0x7f0a0068
			public const int ChannelsTipsText = 2131361896;
			
			// aapt resource value: 0x7f0a0001
			public const int ConfirmExitText = 2131361793;
			
			// aapt resource value: 0x7f0a0056
			public const int ContactsParsingText = 2131361878;
			
			// aapt resource value: 0x7f0a005b
			public const int EmailBodyInvite = 2131361883;
			
			// aapt resource value: 0x7f0a005a
			public const int EmailHeaderInvite = 2131361882;
			
			// aapt resource value: 0x7f0a005c
			public const int EmailNotSetuped = 2131361884;
			
			// aapt resource value: 0x7f0a00ab
			public const int EnableLocationsGoDeclineButton = 2131361963;
			
			// aapt resource value: 0x7f0a00aa
			public const int EnableLocationsGoToSettingsButton = 2131361962;
			
			// aapt resource value: 0x7f0a00a9
			public const int EnableLocationsText = 2131361961;
			
			// aapt resource value: 0x7f0a00a8
			public const int EnableLocationsTitle = 2131361960;
			
			// aapt resource value: 0x7f0a0057
			public const int FacebookParsingText = 2131361879;
			
			// aapt resource value: 0x7f0a0055
			public const int InviteContactMenuText = 2131361877;
			
			// aapt resource value: 0x7f0a005f
			public const int InviteEmailSample1Text = 2131361887;
			
			// aapt resource value: 0x7f0a0060
			public const int InviteEmailSample2Text = 2131361888;
			
			// aapt resource value: 0x7f0a0065
			public const int InviteFacebookDescription = 2131361893;
			
			// aapt resource value: 0x7f0a0054
			public const int InviteFacebookFriendsButtonText = 2131361876;
			
			// aapt resource value: 0x7f0a0064
			public const int InviteFacebookInvite = 2131361892;
			
			// aapt resource value: 0x7f0a0062
			public const int InviteFacebookText = 2131361890;
			
			// aapt resource value: 0x7f0a0053
			public const int InviteFromContactsButtonText = 2131361875;
			
			// aapt resource value: 0x7f0a0052
			public const int InviteMenuText = 2131361874;
			
			// aapt resource value: 0x7f0a0063
			public const int InvitePhonebookText = 2131361891;
			
			// aapt resource value: 0x7f0a005d
			public const int InviteSendKindMessageText = 2131361885;
			
			// aapt resource value: 0x7f0a005e
			public const int InviteTheyLikeItText = 2131361886;
			
			// aapt resource value: 0x7f0a0061
			public const int InviteWeDontSpamText = 2131361889;
			
			// aapt resource value: 0x7f0a0040
			public const int LoginCancelText = 2131361856;
			
			// aapt resource value: 0x7f0a004d
			public const int LoginEmailAlreadyExistsText = 2131361869;
			
			// aapt resource value: 0x7f0a003a
			public const int LoginEmailButtonText = 2131361850;
			
			// aapt resource value: 0x7f0a0043
			public const int LoginEmailHintText = 2131361859;
			
			// aapt resource value: 0x7f0a004b
			public const int LoginEmailNotEnteredText = 2131361867;
			
			// aapt resource value: 0x7f0a004c
			public const int LoginEmailNotValidText = 2131361868;
			
			// aapt resource value: 0x7f0a0038
			public const int LoginFacebookButtonText = 2131361848;
			
			// aapt resource value: 0x7f0a0048
			public const int LoginForgotPasswordText = 2131361864;
			
			// aapt resource value: 0x7f0a0051
			public const int LoginInvalidUserOrPassText = 2131361873;
			
			// aapt resource value: 0x7f0a004a
			public const int LoginLoginCommonErrorText = 2131361866;
			
			// aapt resource value: 0x7f0a0046
			public const int LoginLoginPasswordHintText = 2131361862;
			
			// aapt resource value: 0x7f0a003b
			public const int LoginLoginProgressText = 2131361851;
			
			// aapt resource value: 0x7f0a003d
			public const int LoginLoginSuccessfulText = 2131361853;
			
			// aapt resource value: 0x7f0a0042
			public const int LoginLoginTabText = 2131361858;
			
			// aapt resource value: 0x7f0a0037
			public const int LoginMenuText = 2131361847;
			
			// aapt resource value: 0x7f0a0044
			public const int LoginNameHintText = 2131361860;
			
			// aapt resource value: 0x7f0a0050
			public const int LoginNameNotEnteredText = 2131361872;
			
			// aapt resource value: 0x7f0a003f
			public const int LoginOkText = 2131361855;
			
			// aapt resource value: 0x7f0a004f
			public const int LoginPasswordAtLeastSixCharactersText = 2131361871;
			
			// aapt resource value: 0x7f0a004e
			public const int LoginPasswordNotEnteredText = 2131361870;
			
			// aapt resource value: 0x7f0a0049
			public const int LoginRegisterCommonErrorText = 2131361865;
			
			// aapt resource value: 0x7f0a0047
			public const int LoginRegisterLinksText = 2131361863;
			
			// aapt resource value: 0x7f0a003c
			public const int LoginRegisterProgressText = 2131361852;
			
			// aapt resource value: 0x7f0a003e
			public const int LoginRegisterSuccessfulText = 2131361854;
			
			// aapt resource value: 0x7f0a0045
			public const int LoginSignUpPasswordHintText = 2131361861;
			
			// aapt resource value: 0x7f0a0041
			public const int LoginSignUpTabText = 2131361857;
			
			// aapt resource value: 0x7f0a0039
			public const int LoginTwitterButtonText = 2131361849;
			
			// aapt resource value: 0x7f0a0079
			public const int MyProfileAboutMeTitleText = 2131361913;
			
			// aapt resource value: 0x7f0a007b
			public const int MyProfileAddPhotoText = 2131361915;
			
			// aapt resource value: 0x7f0a007a
			public const int MyProfileDateOfBirthDialogTitleText = 2131361914;
			
			// aapt resource value: 0x7f0a0074
			public const int MyProfileDateOfBirthText = 2131361908;
			
			// aapt resource value: 0x7f0a006f
			public const int MyProfileEmailText = 2131361903;
			
			// aapt resource value: 0x7f0a007f
			public const int MyProfileFailedToUpdateProfileText = 2131361919;
			
			// aapt resource value: 0x7f0a0072
			public const int MyProfileGenderText = 2131361906;
			
			// aapt resource value: 0x7f0a006e
			public const int MyProfileMenuText = 2131361902;
			
			// aapt resource value: 0x7f0a0071
			public const int MyProfileNameHintText = 2131361905;
			
			// aapt resource value: 0x7f0a0070
			public const int MyProfileNameText = 2131361904;
			
			// aapt resource value: 0x7f0a0077
			public const int MyProfilePhoneNumberText = 2131361911;
			
			// aapt resource value: 0x7f0a007d
			public const int MyProfilePhotoActionDialogTitleText = 2131361917;
			
			// aapt resource value: 0x7f0a007c
			public const int MyProfilePickPhotoDialogTitleText = 2131361916;
			
			// aapt resource value: 0x7f0a0080
			public const int MyProfileProfileSuccessfullyUpdatedText = 2131361920;
			
			// aapt resource value: 0x7f0a0073
			public const int MyProfileRegisterButtonText = 2131361907;
			
			// aapt resource value: 0x7f0a0075
			public const int MyProfileRelationshipStatusText = 2131361909;
			
			// aapt resource value: 0x7f0a0078
			public const int MyProfileSaveChangesText = 2131361912;
			
			// aapt resource value: 0x7f0a0076
			public const int MyProfileSexualOrientationText = 2131361910;
			
			// aapt resource value: 0x7f0a007e
			public const int MyProfileUpdatingProfileText = 2131361918;
			
			// aapt resource value: 0x7f0a00ae
			public const int NotificationsContactRegistered = 2131361966;
			
			// aapt resource value: 0x7f0a00ac
			public const int NotificationsNewBitNotification = 2131361964;
			
			// aapt resource value: 0x7f0a00ad
			public const int NotificationsNewGeoChannelNotification = 2131361965;
			
			// aapt resource value: 0x7f0a00a2
			public const int PrivateChatsMenuText = 2131361954;
			
			// aapt resource value: 0x7f0a00a7
			public const int PrivateChatsNoPrivateChats = 2131361959;
			
			// aapt resource value: 0x7f0a00a6
			public const int PrivateChatsTimeDaysAgoText = 2131361958;
			
			// aapt resource value: 0x7f0a00a3
			public const int PrivateChatsTimeLessOneHourText = 2131361955;
			
			// aapt resource value: 0x7f0a00a4
			public const int PrivateChatsTimeTodayText = 2131361956;
			
			// aapt resource value: 0x7f0a00a5
			public const int PrivateChatsTimeYesterdayText = 2131361957;
			
			// aapt resource value: 0x7f0a0025
			public const int ProfileAboutMeText = 2131361829;
			
			// aapt resource value: 0x7f0a002a
			public const int ProfileBlockButtonText = 2131361834;
			
			// aapt resource value: 0x7f0a002e
			public const int ProfileBlockingUserText = 2131361838;
			
			// aapt resource value: 0x7f0a002c
			public const int ProfileChooseBlockActionText = 2131361836;
			
			// aapt resource value: 0x7f0a002d
			public const int ProfileChooseReportActionText = 2131361837;
			
			// aapt resource value: 0x7f0a0028
			public const int ProfileEditProfileText = 2131361832;
			
			// aapt resource value: 0x7f0a0030
			public const int ProfileFailedToBlockUserText = 2131361840;
			
			// aapt resource value: 0x7f0a0035
			public const int ProfileFailedToSendReportText = 2131361845;
			
			// aapt resource value: 0x7f0a0033
			public const int ProfileFailedToUnblockUserText = 2131361843;
			
			// aapt resource value: 0x7f0a0029
			public const int ProfileMeText = 2131361833;
			
			// aapt resource value: 0x7f0a0036
			public const int ProfileReportSentText = 2131361846;
			
			// aapt resource value: 0x7f0a0034
			public const int ProfileSendingReportText = 2131361844;
			
			// aapt resource value: 0x7f0a0026
			public const int ProfileBrabebexText = 2131361830;
			
			// aapt resource value: 0x7f0a002b
			public const int ProfileUnblockButtonText = 2131361835;
			
			// aapt resource value: 0x7f0a0031
			public const int ProfileUnblockingUserText = 2131361841;
			
			// aapt resource value: 0x7f0a002f
			public const int ProfileUserBlockedText = 2131361839;
			
			// aapt resource value: 0x7f0a0032
			public const int ProfileUserUnblockedText = 2131361842;
			
			// aapt resource value: 0x7f0a0027
			public const int ProfileYearsText = 2131361831;
			
			// aapt resource value: 0x7f0a00bf
			public const int PushServiceAddress = 2131361983;
			
			// aapt resource value: 0x7f0a0058
			public const int SendInvitesButtonText = 2131361880;
			
			// aapt resource value: 0x7f0a00b8
			public const int ServerBaseApiAddress = 2131361976;
			
			// aapt resource value: 0x7f0a009e
			public const int SettingsLogOutFailedText = 2131361950;
			
			// aapt resource value: 0x7f0a009f
			public const int SettingsLogOutSuccessfulText = 2131361951;
			
			// aapt resource value: 0x7f0a009d
			public const int SettingsLoggingOutText = 2131361949;
			
			// aapt resource value: 0x7f0a0097
			public const int SettingsMenuAboutText = 2131361943;
			
			// aapt resource value: 0x7f0a0096
			public const int SettingsMenuHelpText = 2131361942;
			
			// aapt resource value: 0x7f0a0094
			public const int SettingsMenuLogoutText = 2131361940;
			
			// aapt resource value: 0x7f0a0093
			public const int SettingsMenuNotificationsText = 2131361939;
			
			// aapt resource value: 0x7f0a0095
			public const int SettingsMenuSupportText = 2131361941;
			
			// aapt resource value: 0x7f0a008f
			public const int SettingsMenuText = 2131361935;
			
			// aapt resource value: 0x7f0a0090
			public const int SettingsMenuVersionText = 2131361936;
			
			// aapt resource value: 0x7f0a0092
			public const int SettingsMenuWiFiOnlyText = 2131361938;
			
			// aapt resource value: 0x7f0a0091
			public const int SettingsMenuWorkInBackgroundText = 2131361937;
			
			// aapt resource value: 0x7f0a0099
			public const int SettingsNotificationDlg = 2131361945;
			
			// aapt resource value: 0x7f0a009b
			public const int SettingsNotificationDlgCancel = 2131361947;
			
			// aapt resource value: 0x7f0a009a
			public const int SettingsNotificationDlgOk = 2131361946;
			
			// aapt resource value: 0x7f0a009c
			public const int SettingsSendEmailSubject = 2131361948;
			
			// aapt resource value: 0x7f0a0098
			public const int SettingsWorkInBackgroundDlg = 2131361944;
			
			// aapt resource value: 0x7f0a0083
			public const int SlidingMenuChannelsText = 2131361923;
			
			// aapt resource value: 0x7f0a0081
			public const int SlidingMenuCurrentChanelText = 2131361921;
			
			// aapt resource value: 0x7f0a0085
			public const int SlidingMenuFriendText = 2131361925;
			
			// aapt resource value: 0x7f0a0087
			public const int SlidingMenuMyProfileText = 2131361927;
			
			// aapt resource value: 0x7f0a0086
			public const int SlidingMenuMyBrabebexText = 2131361926;
			
			// aapt resource value: 0x7f0a0082
			public const int SlidingMenuNearbyText = 2131361922;
			
			// aapt resource value: 0x7f0a0084
			public const int SlidingMenuPrivateChatsText = 2131361924;
			
			// aapt resource value: 0x7f0a0088
			public const int SlidingMenuSettingsText = 2131361928;
			
			// aapt resource value: 0x7f0a0059
			public const int SmsInvite = 2131361881;
			
			// aapt resource value: 0x7f0a0021
			public const int StreamBitIsTooShortText = 2131361825;
			
			// aapt resource value: 0x7f0a001f
			public const int StreamChannelPausedText = 2131361823;
			
			// aapt resource value: 0x7f0a0020
			public const int StreamChannelResumedText = 2131361824;
			
			// aapt resource value: 0x7f0a001a
			public const int StreamDiscardText = 2131361818;
			
			// aapt resource value: 0x7f0a001d
			public const int StreamEditProfileText = 2131361821;
			
			// aapt resource value: 0x7f0a0018
			public const int StreamPauseText = 2131361816;
			
			// aapt resource value: 0x7f0a0019
			public const int StreamPlayText = 2131361817;
			
			// aapt resource value: 0x7f0a001b
			public const int StreamSendText = 2131361819;
			
			// aapt resource value: 0x7f0a001e
			public const int StreamStartChatText = 2131361822;
			
			// aapt resource value: 0x7f0a0023
			public const int StreamThanksForRegistrationMessage = 2131361827;
			
			// aapt resource value: 0x7f0a0024
			public const int StreamThanksForRegistrationPress = 2131361828;
			
			// aapt resource value: 0x7f0a0022
			public const int StreamThanksForRegistrationTitle = 2131361826;
			
			// aapt resource value: 0x7f0a001c
			public const int StreamUserProfileText = 2131361820;
			
			// aapt resource value: 0x7f0a008e
			public const int TutorialCloseButtonText = 2131361934;
			
			// aapt resource value: 0x7f0a008d
			public const int TutorialSkipButtonText = 2131361933;
			
			// aapt resource value: 0x7f0a0089
			public const int TutorialStep1Text = 2131361929;
			
			// aapt resource value: 0x7f0a008a
			public const int TutorialStep2Text = 2131361930;
			
			// aapt resource value: 0x7f0a008b
			public const int TutorialStep3Text = 2131361931;
			
			// aapt resource value: 0x7f0a008c
			public const int TutorialStep4Text = 2131361932;
			
			// aapt resource value: 0x7f0a00b9
			public const int CrashDialogTitle = 2131361977;
			
			// aapt resource value: 0x7f0a00ba
			public const int CrashDialogMessage = 2131361978;
			
			// aapt resource value: 0x7f0a00bb
			public const int CrashDialogPositiveButton = 2131361979;
			
			// aapt resource value: 0x7f0a00bc
			public const int CrashDialogNegativeButton = 2131361980;
			
			// aapt resource value: 0x7f0a00be
			public const int MyProfileDateOfBirthNotValidText = 2131361982;
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f0b0007
			public const int BitsAlertDialog = 2131427335;
			
			// aapt resource value: 0x7f0b0005
			public const int LoginLayoutButtonStyle = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int LoginLayoutEditTextStyle = 2131427334;
			
			// aapt resource value: 0x7f0b0004
			public const int LoginLayoutImageButtonStyle = 2131427332;
			
			// aapt resource value: 0x7f0b0002
			public const int LoginLayoutTabTextStyle = 2131427330;
			
			// aapt resource value: 0x7f0b0003
			public const int LoginLayoutTextDownShadow = 2131427331;
			
			// aapt resource value: 0x7f0b0008
			public const int SettingsLayout = 2131427336;
			
			// aapt resource value: 0x7f0b0000
			public const int Theme_Styled = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int WhiteTextWithShadow = 2131427329;
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			public static int[] SlidingMenu = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980};
			
			// aapt resource value: 10
			public const int SlidingMenu_behindFadeDegree = 10;
			
			// aapt resource value: 9
			public const int SlidingMenu_behindFadeEnabled = 9;
			
			// aapt resource value: 2
			public const int SlidingMenu_behindOffset = 2;
			
			// aapt resource value: 4
			public const int SlidingMenu_behindScrollScale = 4;
			
			// aapt resource value: 3
			public const int SlidingMenu_behindWidth = 3;
			
			// aapt resource value: 12
			public const int SlidingMenu_selectorDrawable = 12;
			
			// aapt resource value: 11
			public const int SlidingMenu_selectorEnabled = 11;
			
			// aapt resource value: 7
			public const int SlidingMenu_shadowDrawable = 7;
			
			// aapt resource value: 8
			public const int SlidingMenu_shadowWidth = 8;
			
			// aapt resource value: 5
			public const int SlidingMenu_touchModeAbove = 5;
			
			// aapt resource value: 6
			public const int SlidingMenu_touchModeBehind = 6;
			
			// aapt resource value: 0
			public const int SlidingMenu_viewAbove = 0;
			
			// aapt resource value: 1
			public const int SlidingMenu_viewBehind = 1;
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
