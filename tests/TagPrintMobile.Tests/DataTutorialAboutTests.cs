using System.IO;
using Xunit;

namespace TagPrintMobile.Tests
{
    /// <summary>
    /// The Data, Tutorial and More tabs, the patch panel menu and the first view.
    /// </summary>
    public class DataTutorialAboutTests
    {
        [Fact]
        public void DataMenuOpensTheGuideLoadsCreateEntriesAndOpensThePatchPanelMenu()
        {
            using (var app = new AppOnDevice())
            {
                var guide = Path.Combine(app.SdCard, "TagPrintXpress", "Docs", "Cabling.pdf");
                Assert.Contains("application/pdf; file://" + guide + " (file exists)", app.Do("item dataMenuList 12", "screen"));

                var screen = app.Do("back", "item dataMenuList 6", "screen");
                Assert.Contains("tabs: Data | *Create | Printers | Tutorial | More", screen);
                Assert.Contains("material_ValueField MvxSpinner: \"Continuous 24mm\"", screen);
                Assert.Contains("preview_ValueField TextView: \"1A-A01\"", screen);

                screen = app.Do("tab 0", "item dataMenuList 8", "screen");
                Assert.Contains("(PatchPanelMenuView) [up]", screen);
                Assert.Contains("[5] \"User Defined\"", screen);
                Assert.Contains("(HomeView)", app.Do("up", "screen"));
            }
        }

        [Fact]
        public void PatchPanelMenuLoadsALayoutIntoCreateAndCloses()
        {
            using (var app = new AppOnDevice())
            {
                var screen = app.Do("tab 0", "item dataMenuList 8", "item patchPanelMenuList 5", "screen");
                Assert.Contains("tabs: Data | *Create", screen);
                Assert.Contains("mode_ValueField MvxSpinner: \"User Entered Distance\"", screen);
                Assert.Contains("distance_ValueField EditText: \"1\"", screen);
            }
        }

        [Fact]
        public void TutorialListOpensATutorialWithItsNameAndText()
        {
            using (var app = new AppOnDevice())
            {
                Assert.Contains("[3] \"TIA-606 labels\"", app.Do("tab 3", "screen"));

                var screen = app.Do("item tutorialList 0", "screen");
                Assert.Contains("title TextView: \"Adding a printer\"", screen);
                Assert.Contains("\r\n", screen);
                Assert.Contains("(HomeView)", app.Do("up", "screen"));
            }
        }

        [Fact]
        public void MoreShowsTheAppAndVersionAndOpensFeedbackQuickStartAndManual()
        {
            using (var app = new AppOnDevice())
            {
                var screen = app.Do("tab 4", "screen");
                Assert.Contains("\"TagPrint Xpress Data\"", screen);
                Assert.Contains("\"Copyright © 2014\"", screen);
                Assert.Contains("\"All rights reserved.\"", screen);
                Assert.Contains("AboutVersionTextView TextView: \"Version: 1.0 (b1)\"", screen);

                Assert.Contains("android.intent.action.SEND; type message/rfc822; EMAIL feedback@support.example", app.Do("tap button4", "screen"));
                var quickStart = Path.Combine(app.SdCard, "TagPrint_Xpress_Data_QuickStart.pdf");
                Assert.Contains("application/pdf; file://" + quickStart + " (file exists)", app.Do("back", "tap button5", "screen"));

                screen = app.Do("back", "tap button3", "screen");
                Assert.Contains("(UserManualView) [up]", screen);
                Assert.Contains("userManualWeb WebView: web page http://docs.google.com/gview?embedded=true&url=", screen);
                Assert.Contains("(HomeView)", app.Do("up", "screen"));
            }
        }

        [Fact]
        public void FirstViewShowsItsGreeting()
        {
            using (var app = new AppOnDevice())
            {
                Assert.Contains("- TextView: \"Hello MvvmCross\"", app.Do("start FirstView", "screen"));
            }
        }
    }
}
