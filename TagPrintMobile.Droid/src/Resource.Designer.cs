#pragma warning disable 1591

namespace TagPrintMobile.Droid
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Drawable.dialog_disclosure = global::TagPrintMobile.Droid.Resource.Drawable.dialog_disclosure;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Drawable.dialog_expander_ic_minimized = global::TagPrintMobile.Droid.Resource.Drawable.dialog_expander_ic_minimized;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Drawable.dialog_icon = global::TagPrintMobile.Droid.Resource.Drawable.dialog_icon;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Drawable.dialog_spinner_default_holo_dark = global::TagPrintMobile.Droid.Resource.Drawable.dialog_spinner_default_holo_dark;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Drawable.dialog_spinner_default_holo_light = global::TagPrintMobile.Droid.Resource.Drawable.dialog_spinner_default_holo_light;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_BoolField = global::TagPrintMobile.Droid.Resource.Id.dialog_BoolField;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_Button = global::TagPrintMobile.Droid.Resource.Id.dialog_Button;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_DisclosureField = global::TagPrintMobile.Droid.Resource.Id.dialog_DisclosureField;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_HtmlField = global::TagPrintMobile.Droid.Resource.Id.dialog_HtmlField;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_ImageLeft = global::TagPrintMobile.Droid.Resource.Id.dialog_ImageLeft;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_ImageRight = global::TagPrintMobile.Droid.Resource.Id.dialog_ImageRight;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_LabelField = global::TagPrintMobile.Droid.Resource.Id.dialog_LabelField;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_LabelPercentageField = global::TagPrintMobile.Droid.Resource.Id.dialog_LabelPercentageField;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_LabelSubtextField = global::TagPrintMobile.Droid.Resource.Id.dialog_LabelSubtextField;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_Panel = global::TagPrintMobile.Droid.Resource.Id.dialog_Panel;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_RadioButtonList = global::TagPrintMobile.Droid.Resource.Id.dialog_RadioButtonList;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_SliderField = global::TagPrintMobile.Droid.Resource.Id.dialog_SliderField;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_Spinner = global::TagPrintMobile.Droid.Resource.Id.dialog_Spinner;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.dialog_ValueField = global::TagPrintMobile.Droid.Resource.Id.dialog_ValueField;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Id.iFormFieldValue = global::TagPrintMobile.Droid.Resource.Id.iFormFieldValue;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_achievements = global::TagPrintMobile.Droid.Resource.Layout.dialog_achievements;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_boolfieldleft = global::TagPrintMobile.Droid.Resource.Layout.dialog_boolfieldleft;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_boolfieldright = global::TagPrintMobile.Droid.Resource.Layout.dialog_boolfieldright;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_boolfieldsubleft = global::TagPrintMobile.Droid.Resource.Layout.dialog_boolfieldsubleft;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_boolfieldsubright = global::TagPrintMobile.Droid.Resource.Layout.dialog_boolfieldsubright;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_button = global::TagPrintMobile.Droid.Resource.Layout.dialog_button;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_datefield = global::TagPrintMobile.Droid.Resource.Layout.dialog_datefield;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_fieldsetlabel = global::TagPrintMobile.Droid.Resource.Layout.dialog_fieldsetlabel;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_floatimage = global::TagPrintMobile.Droid.Resource.Layout.dialog_floatimage;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_html = global::TagPrintMobile.Droid.Resource.Layout.dialog_html;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_labeldisclosure = global::TagPrintMobile.Droid.Resource.Layout.dialog_labeldisclosure;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_labelfieldbelow = global::TagPrintMobile.Droid.Resource.Layout.dialog_labelfieldbelow;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_labelfieldright = global::TagPrintMobile.Droid.Resource.Layout.dialog_labelfieldright;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_multiline_labelfieldbelow = global::TagPrintMobile.Droid.Resource.Layout.dialog_multiline_labelfieldbelow;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_onofffieldright = global::TagPrintMobile.Droid.Resource.Layout.dialog_onofffieldright;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_panel = global::TagPrintMobile.Droid.Resource.Layout.dialog_panel;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_root = global::TagPrintMobile.Droid.Resource.Layout.dialog_root;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_selectlist = global::TagPrintMobile.Droid.Resource.Layout.dialog_selectlist;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_selectlistfield = global::TagPrintMobile.Droid.Resource.Layout.dialog_selectlistfield;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_textarea = global::TagPrintMobile.Droid.Resource.Layout.dialog_textarea;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_textfieldbelow = global::TagPrintMobile.Droid.Resource.Layout.dialog_textfieldbelow;
			global::Cirrious.MvvmCross.Dialog.Droid.Resource.Layout.dialog_textfieldright = global::TagPrintMobile.Droid.Resource.Layout.dialog_textfieldright;
		}

		public class Attribute
		{
			// aapt resource value: 0x7f010000
			public const int MvxBind = 2130771968;

			// aapt resource value: 0x7f010004
			public const int MvxDropDownItemTemplate = 2130771972;

			// aapt resource value: 0x7f010003
			public const int MvxItemTemplate = 2130771971;

			// aapt resource value: 0x7f010001
			public const int MvxLang = 2130771969;

			// aapt resource value: 0x7f010005
			public const int MvxSource = 2130771973;

			// aapt resource value: 0x7f010002
			public const int MvxTemplate = 2130771970;

			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Attribute()
			{
			}
		}

		public class Drawable
		{
			// aapt resource value: 0x7f020000
			public const int AboutTab = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int BannerTab = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int DataTab = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int dialog_disclosure = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int dialog_expander_ic_minimized = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int dialog_icon = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int dialog_spinner_default_holo_dark = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int dialog_spinner_default_holo_light = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int glyphicons_015_print = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int glyphicons_065_tag = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int glyphicons_101_italic = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int glyphicons_102_bold = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int glyphicons_103_text_underline = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int glyphicons_110_align_left = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int glyphicons_111_align_center = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int glyphicons_112_align_right = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int glyphicons_136_cogwheel = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int glyphicons_158_show_lines = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int glyphicons_158_show_lines_inverted = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int glyphicons_187_more = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int glyphicons_193_circle_ok = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int glyphicons_195_circle_info = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int glyphicons_197_remove = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int glyphicons_197_remove_red = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int glyphicons_198_ok = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int glyphicons_198_ok_gray = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int glyphicons_198_ok_green = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int glyphicons_231_sun = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int glyphicons_280_settings = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int glyphicons_431_shoe_steps = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int glyphicons_463_server = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int GrayButton = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int DrariLio = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int Icon = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int info = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int PrinterTab = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int RedButton = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int sequence_icon = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int splash = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int TutorialTab = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int ImportData = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int NewLabel = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int Printers = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int Tutorial = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int Settings = 2130837548;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Drawable()
			{
			}
		}

		public class Id
		{
			// aapt resource value: 0x7f04007e
			public const int ErrorImage = 2130968702;
			
			// aapt resource value: 0x7f04007f
			public const int ErrorText = 2130968703;
			
			// aapt resource value: 0x7f040000
			public const int MvxBindingTagUnique = 2130968576;
			
			// aapt resource value: 0x7f040010
			public const int addSequenceButton = 2130968592;
			
			// aapt resource value: 0x7f040005
			public const int addmenuitem = 2130968581;
			
			// aapt resource value: 0x7f040050
			public const int advancedSettingsSection = 2130968656;
			
			// aapt resource value: 0x7f04000b
			public const int alignCenterButton = 2130968587;
			
			// aapt resource value: 0x7f04000a
			public const int alignLeftButton = 2130968586;
			
			// aapt resource value: 0x7f04000c
			public const int alignRightButton = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int boldButton = 2130968589;
			
			// aapt resource value: 0x7f040080
			public const int complianceText = 2130968704;
			
			// aapt resource value: 0x7f04004f
			public const int cutAtEnd_BoolField = 2130968655;
			
			// aapt resource value: 0x7f04004e
			public const int cutAtEnd_LabelField = 2130968654;
			
			// aapt resource value: 0x7f04004a
			public const int cutEach_BoolField = 2130968650;
			
			// aapt resource value: 0x7f040049
			public const int cutEach_LabelField = 2130968649;
			
			// aapt resource value: 0x7f04006c
			public const int cutEnabled_BoolField = 2130968684;
			
			// aapt resource value: 0x7f04006b
			public const int cutEnabled_LabelField = 2130968683;
			
			// aapt resource value: 0x7f04004b
			public const int cutEveryElement = 2130968651;
			
			// aapt resource value: 0x7f04004c
			public const int cutEvery_LabelField = 2130968652;
			
			// aapt resource value: 0x7f04004d
			public const int cutEvery_ValueField = 2130968653;
			
			// aapt resource value: 0x7f040052
			public const int debugBox_BoolField = 2130968658;
			
			// aapt resource value: 0x7f040051
			public const int debugBox_LabelField = 2130968657;
			
			// aapt resource value: 0x7f040077
			public const int deletePrinterButton = 2130968695;
			
			// aapt resource value: 0x7f040057
			public const int dialog_BoolField = 2130968663;
			
			// aapt resource value: 0x7f040058
			public const int dialog_Button = 2130968664;
			
			// aapt resource value: 0x7f04005d
			public const int dialog_DisclosureField = 2130968669;
			
			// aapt resource value: 0x7f04005c
			public const int dialog_HtmlField = 2130968668;
			
			// aapt resource value: 0x7f04005a
			public const int dialog_ImageLeft = 2130968666;
			
			// aapt resource value: 0x7f040053
			public const int dialog_ImageRight = 2130968659;
			
			// aapt resource value: 0x7f040054
			public const int dialog_LabelField = 2130968660;
			
			// aapt resource value: 0x7f040056
			public const int dialog_LabelPercentageField = 2130968662;
			
			// aapt resource value: 0x7f040055
			public const int dialog_LabelSubtextField = 2130968661;
			
			// aapt resource value: 0x7f04005e
			public const int dialog_Panel = 2130968670;
			
			// aapt resource value: 0x7f04005f
			public const int dialog_RadioButtonList = 2130968671;
			
			// aapt resource value: 0x7f04005b
			public const int dialog_SliderField = 2130968667;
			
			// aapt resource value: 0x7f040060
			public const int dialog_Spinner = 2130968672;
			
			// aapt resource value: 0x7f040059
			public const int dialog_ValueField = 2130968665;
			
			// aapt resource value: 0x7f040031
			public const int distanceElement = 2130968625;
			
			// aapt resource value: 0x7f040032
			public const int distance_LabelField = 2130968626;
			
			// aapt resource value: 0x7f040033
			public const int distance_ValueField = 2130968627;
			
			// aapt resource value: 0x7f040069
			public const int driver_LabelField = 2130968681;
			
			// aapt resource value: 0x7f04006a
			public const int driver_ValueField = 2130968682;
			
			// aapt resource value: 0x7f040009
			public const int editTextButtonBar = 2130968585;
			
			// aapt resource value: 0x7f04003a
			public const int fontElement = 2130968634;
			
			// aapt resource value: 0x7f04003d
			public const int fontSizeElement = 2130968637;
			
			// aapt resource value: 0x7f04003e
			public const int fontSize_LabelField = 2130968638;
			
			// aapt resource value: 0x7f04003f
			public const int fontSize_ValueField = 2130968639;
			
			// aapt resource value: 0x7f04003b
			public const int font_LabelField = 2130968635;
			
			// aapt resource value: 0x7f04003c
			public const int font_ValueField = 2130968636;
			
			// aapt resource value: 0x7f040034
			public const int gapElement = 2130968628;
			
			// aapt resource value: 0x7f040035
			public const int gap_LabelField = 2130968629;
			
			// aapt resource value: 0x7f040036
			public const int gap_ValueField = 2130968630;
			
			// aapt resource value: 0x7f04006d
			public const int heatDescription_LabelField = 2130968685;
			
			// aapt resource value: 0x7f04006e
			public const int heatDescription_ValueField = 2130968686;
			
			// aapt resource value: 0x7f04006f
			public const int heat_LabelField = 2130968687;
			
			// aapt resource value: 0x7f040070
			public const int heat_SliderField = 2130968688;
			
			// aapt resource value: 0x7f040065
			public const int hostname_LabelField = 2130968677;
			
			// aapt resource value: 0x7f040066
			public const int hostname_ValueField = 2130968678;
			
			// aapt resource value: 0x7f040061
			public const int iFormFieldValue = 2130968673;
			
			// aapt resource value: 0x7f04007b
			public const int icon = 2130968699;
			
			// aapt resource value: 0x7f040020
			public const int incrementElement = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int increment_LabelField = 2130968609;
			
			// aapt resource value: 0x7f040022
			public const int increment_ValueField = 2130968610;
			
			// aapt resource value: 0x7f040046
			public const int inversePrint_BoolField = 2130968646;
			
			// aapt resource value: 0x7f040045
			public const int inversePrint_LabelField = 2130968645;
			
			// aapt resource value: 0x7f04000e
			public const int italicButton = 2130968590;
			
			// aapt resource value: 0x7f04002c
			public const int labelsSection = 2130968620;
			
			// aapt resource value: 0x7f04002d
			public const int labelsSectionTitle = 2130968621;
			
			// aapt resource value: 0x7f040037
			public const int materialElement = 2130968631;
			
			// aapt resource value: 0x7f040038
			public const int material_LabelField = 2130968632;
			
			// aapt resource value: 0x7f040039
			public const int material_ValueField = 2130968633;
			
			// aapt resource value: 0x7f04002e
			public const int modeElement = 2130968622;
			
			// aapt resource value: 0x7f04002f
			public const int mode_LabelField = 2130968623;
			
			// aapt resource value: 0x7f040030
			public const int mode_ValueField = 2130968624;
			
			// aapt resource value: 0x7f040063
			public const int name_LabelField = 2130968675;
			
			// aapt resource value: 0x7f040064
			public const int name_ValueField = 2130968676;
			
			// aapt resource value: 0x7f040074
			public const int offset_LabelField = 2130968692;
			
			// aapt resource value: 0x7f040075
			public const int offset_ValueField = 2130968693;
			
			// aapt resource value: 0x7f040067
			public const int port_LabelField = 2130968679;
			
			// aapt resource value: 0x7f040068
			public const int port_ValueField = 2130968680;
			
			// aapt resource value: 0x7f040016
			public const int prefixElement = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int prefix_LabelField = 2130968599;
			
			// aapt resource value: 0x7f040018
			public const int prefix_ValueField = 2130968600;
			
			// aapt resource value: 0x7f040029
			public const int previewElement = 2130968617;
			
			// aapt resource value: 0x7f04002a
			public const int preview_LabelField = 2130968618;
			
			// aapt resource value: 0x7f04002b
			public const int preview_ValueField = 2130968619;
			
			// aapt resource value: 0x7f040041
			public const int printCount_LabelField = 2130968641;
			
			// aapt resource value: 0x7f040042
			public const int printCount_ValueField = 2130968642;
			
			// aapt resource value: 0x7f040043
			public const int printSets_LabelField = 2130968643;
			
			// aapt resource value: 0x7f040044
			public const int printSets_ValueField = 2130968644;
			
			// aapt resource value: 0x7f040040
			public const int printSettingsSection = 2130968640;
			
			// aapt resource value: 0x7f040078
			public const int printerListView = 2130968696;
			
			// aapt resource value: 0x7f040079
			public const int printerMessageTextView = 2130968697;
			
			// aapt resource value: 0x7f040047
			public const int printer_LabelField = 2130968647;
			
			// aapt resource value: 0x7f040048
			public const int printer_ValueField = 2130968648;
			
			// aapt resource value: 0x7f040062
			public const int printmenuitem = 2130968674;
			
			// aapt resource value: 0x7f040003
			public const int quickStartGuideButton = 2130968579;
			
			// aapt resource value: 0x7f040023
			public const int repeatElement = 2130968611;
			
			// aapt resource value: 0x7f040024
			public const int repeat_LabelField = 2130968612;
			
			// aapt resource value: 0x7f040025
			public const int repeat_ValueField = 2130968613;
			
			// aapt resource value: 0x7f040026
			public const int reverseElement = 2130968614;
			
			// aapt resource value: 0x7f040028
			public const int reverse_BoolField = 2130968616;
			
			// aapt resource value: 0x7f040027
			public const int reverse_LabelField = 2130968615;
			
			// aapt resource value: 0x7f04007a
			public const int savemenuitem = 2130968698;
			
			// aapt resource value: 0x7f040002
			public const int sendFeedbackButton = 2130968578;
			
			// aapt resource value: 0x7f040012
			public const int sequenceSettings = 2130968594;
			
			// aapt resource value: 0x7f040015
			public const int sequenceSettingsElements = 2130968597;
			
			// aapt resource value: 0x7f040011
			public const int sequenceSettingsSection = 2130968593;
			
			// aapt resource value: 0x7f04001e
			public const int sequenceType_LabelField = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int sequenceType_ValueField = 2130968607;
			
			// aapt resource value: 0x7f040071
			public const int speedDescription_LabelField = 2130968689;
			
			// aapt resource value: 0x7f040072
			public const int speed_LabelField = 2130968690;
			
			// aapt resource value: 0x7f040073
			public const int speed_SliderField = 2130968691;
			
			// aapt resource value: 0x7f040019
			public const int suffixElement = 2130968601;
			
			// aapt resource value: 0x7f04001a
			public const int suffix_LabelField = 2130968602;
			
			// aapt resource value: 0x7f04001b
			public const int suffix_ValueField = 2130968603;
			
			// aapt resource value: 0x7f040076
			public const int testConnectionbutton = 2130968694;
			
			// aapt resource value: 0x7f040006
			public const int textSection = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int textSectionTitle = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int text_ValueField = 2130968584;
			
			// aapt resource value: 0x7f04007c
			public const int title = 2130968700;
			
			// aapt resource value: 0x7f04007d
			public const int toast_layout_error_root = 2130968701;
			
			// aapt resource value: 0x7f04000f
			public const int underlineButton = 2130968591;
			
			// aapt resource value: 0x7f040014
			public const int useSequence_BoolField = 2130968596;
			
			// aapt resource value: 0x7f040013
			public const int useSequence_LabelField = 2130968595;
			
			// aapt resource value: 0x7f040004
			public const int userManualButton = 2130968580;
			
			// aapt resource value: 0x7f04001c
			public const int valueElement = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int value_LabelField = 2130968605;
			
			// aapt resource value: 0x7f040001
			public const int versionLabel = 2130968577;
			
			// aapt resource value: 0x7f040081
			public const int webview = 2130968705;
			
			// aapt resource value: 0x7f040082
			public const int AboutVersionTextView = 2130968706;
			
			// aapt resource value: 0x7f040083
			public const int button3 = 2130968707;
			
			// aapt resource value: 0x7f040084
			public const int button4 = 2130968708;
			
			// aapt resource value: 0x7f040085
			public const int button5 = 2130968709;
			
			// aapt resource value: 0x7f040086
			public const int editText = 2130968710;
			
			// aapt resource value: 0x7f040087
			public const int buttonSequence = 2130968711;
			
			// aapt resource value: 0x7f040088
			public const int settingsDistance = 2130968712;
			
			// aapt resource value: 0x7f040089
			public const int settingsGap = 2130968713;
			
			// aapt resource value: 0x7f04008a
			public const int settingsCutEvery = 2130968714;
			
			// aapt resource value: 0x7f04008b
			public const int sequenceSettingsGroup = 2130968715;
			
			// aapt resource value: 0x7f04008c
			public const int action_print = 2130968716;
			
			// aapt resource value: 0x7f04008d
			public const int action_save = 2130968717;
			
			// aapt resource value: 0x7f04008e
			public const int action_add = 2130968718;
			
			// aapt resource value: 0x7f04008f
			public const int buttonDelete = 2130968719;
			
			// aapt resource value: 0x7f040090
			public const int emptyPrinterListMessage = 2130968720;
			
			// aapt resource value: 0x7f040091
			public const int tab_title = 2130968721;
			
			// aapt resource value: 0x7f040092
			public const int tab_icon = 2130968722;
			
			// aapt resource value: 0x7f040093
			public const int userManualWeb = 2130968723;
			
			// aapt resource value: 0x7f040094
			public const int verticalOffset_ValueField = 2130968724;
			
			// aapt resource value: 0x7f040095
			public const int reverseDisplay_BoolField = 2130968725;
			
			// aapt resource value: 0x7f040096
			public const int dataMenuList = 2130968726;
			
			// aapt resource value: 0x7f040097
			public const int patchPanelMenuList = 2130968727;
			
			// aapt resource value: 0x7f040098
			public const int tutorialList = 2130968728;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}

		public class Layout
		{
			// aapt resource value: 0x7f030000
			public const int AboutView = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int AddMenu = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int BannerView = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int DataMenuItem = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int DataMenuView = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int dialog_achievements = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int dialog_boolfieldleft = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int dialog_boolfieldright = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int dialog_boolfieldsubleft = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int dialog_boolfieldsubright = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int dialog_button = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int dialog_button_delete = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int dialog_button_normal = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int dialog_datefield = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int dialog_fieldsetlabel = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int dialog_floatimage = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int dialog_html = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int dialog_labeldisclosure = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int dialog_labelfieldbelow = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int dialog_labelfieldright = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int dialog_multiline_labelfieldbelow = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int dialog_onofffieldright = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int dialog_panel = 2130903062;

			// aapt resource value: 0x7f030017
			public const int dialog_picker = 2130903063;


			// aapt resource value: 0x7f030018
			public const int dialog_root = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int dialog_selectlist = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int dialog_selectlistfield = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int dialog_textarea = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int dialog_textfieldbelow = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int dialog_textfieldright = 2130903069;

			// aapt resource value: 0x7f03001e
			public const int FirstView = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int HomeMenu = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int HomeView = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int NoneMenu = 2130903073;

			// aapt resource value: 0x7f030022
			public const int PatchPanelMenuItem = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int PatchPanelMenuView = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int PrintDetailView = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int PrinterListItem = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int PrinterListView = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int PrintMenu = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int SaveMenu = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int SplashScreen = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int TabIndicator = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int ToastErrorLayout = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int TutorialListItem = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int TutorialListView = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int TutorialView = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int WebView = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int bannerView = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int homeview = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int homeview_tab = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int printerDetailView = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int printerListView = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int DataTopMenuView = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int PatchPanelMenuLayout = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int TutorialListLayout = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int TutorialLayout = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int UserManualLayout = 2130903097;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}

		public class Menu
		{
			
			// aapt resource value: 0x7f070000
			public const int add = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int addpatchpanellabel = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int homeview = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int printerdetailview = 2131165187;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public class String
		{
			// aapt resource value: 0x7f060001
			public const int ApplicationName = 2131099649;
			
			// aapt resource value: 0x7f060000
			public const int Hello = 2131099648;
			
			// aapt resource value: 0x7f06000b
			public const int description = 2131099659;
			
			// aapt resource value: 0x7f060009
			public const int labels = 2131099657;
			
			// aapt resource value: 0x7f060003
			public const int print = 2131099651;
			
			// aapt resource value: 0x7f060006
			public const int printSettings = 2131099654;
			
			// aapt resource value: 0x7f060004
			public const int printer = 2131099652;
			
			// aapt resource value: 0x7f06000c
			public const int printerSetup = 2131099660;
			
			// aapt resource value: 0x7f060005
			public const int sample = 2131099653;
			
			// aapt resource value: 0x7f060002
			public const int save = 2131099650;
			
			// aapt resource value: 0x7f06000a
			public const int sequenceSettings = 2131099658;
			
			// aapt resource value: 0x7f060008
			public const int text = 2131099656;
			
			// aapt resource value: 0x7f06000d
			public const int tutorials = 2131099661;
			
			// aapt resource value: 0x7f060007
			public const int values = 2131099655;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String()
			{
			}
		}

		public class Style
		{
			// aapt resource value: 0x7f050003
			public const int TagPrintAppTheme = 2131034115;
			
			// aapt resource value: 0x7f050000
			public const int Theme_Splash = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int button_text = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int delete_button_text = 2131034114;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style()
			{
			}
		}

		public class Styleable
		{
			public static int[] MvxBinding = new int[] {
					2130771968,
					2130771969};


			// aapt resource value: 0
			public const int MvxBinding_MvxBind = 0;
			
			// aapt resource value: 1
			public const int MvxBinding_MvxLang = 1;
			
			
			public static int[] MvxControl = new int[] {
					2130771970};


			// aapt resource value: 0
			public const int MvxControl_MvxTemplate = 0;
			
			
			public static int[] MvxImageView = new int[] {
					2130771973};


			// aapt resource value: 0
			public const int MvxImageView_MvxSource = 0;
			
			
			public static int[] MvxListView = new int[] {
					2130771971,
					2130771972};


			// aapt resource value: 1
			public const int MvxListView_MvxDropDownItemTemplate = 1;
			
			// aapt resource value: 0
			public const int MvxListView_MvxItemTemplate = 0;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Styleable()
			{
			}
		}
	}
}
