using System.IO;
using Xunit;

namespace TagPrintMobile.Tests
{
    public class StartTests
    {
        [Fact]
        public void LauncherEndsOnHomeWithItsTabsAndSetupsFiles()
        {
            using (var app = new AppOnDevice())
            {
                var screen = app.Do("screen");

                Assert.Contains("(HomeView)", screen);
                Assert.Contains("tabs: *Data | Create | Printers | Tutorial | More", screen);
                Assert.Contains("Cabling Labels", screen);
                Assert.True(File.Exists(Path.Combine(app.Personal, "labels.db")));
                Assert.True(File.Exists(Path.Combine(app.Personal, "xpress.data.db")));
                Assert.True(File.Exists(Path.Combine(app.Personal, "Settings", "user_defined.json")));
                Assert.True(File.Exists(Path.Combine(app.SdCard, "TagPrintXpress", "Docs", "Spaces.pdf")));
                Assert.True(File.Exists(Path.Combine(app.SdCard, "TagPrint_Xpress_Data_QuickStart.pdf")));
            }
        }
    }
}
