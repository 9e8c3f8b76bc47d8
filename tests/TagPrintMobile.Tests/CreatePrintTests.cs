using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Graphics;
using Cirrious.CrossCore;
using PrinterStandIn;
using TagPrintMobile.Core;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Model;
using TagPrintMobile.Core.ViewModels;
using TagPrintMobile.Droid.Services;
using Xunit;
using Point = TagPrintMobile.Core.Point;
using Size = TagPrintMobile.Core.Size;

namespace TagPrintMobile.Tests
{
    /// <summary>
    /// The Create tab: the editor, its settings, and print jobs that the printer stand-in receives.
    /// </summary>
    public class CreatePrintTests
    {
        private class Page
        {
            public string Header;
            public TscBitmap Bitmap;
            public string Print;
        }

        private static Printer AddPrinter(string driver, bool cutter = false)
        {
            var printer = new Printer { Name = "Shelf", HostName = "127.0.0.2", Port = 9100, DriverName = driver, Heat = 0.5f, Speed = 0.5f, CutterEnabled = cutter };
            Mvx.Resolve<IRepositoryService<Printer>>().Add(printer);
            return printer;
        }

        private static byte[] Job(LabelPrinter printer)
        {
            var watch = Stopwatch.StartNew();
            while (printer.Jobs.Count == 0 && watch.ElapsedMilliseconds < 15000)
            {
                Thread.Sleep(50);
            }
            return File.ReadAllBytes(printer.Jobs.Single());
        }

        /// <summary>
        /// The pages of a TSPL job: the set-up lines, the bitmap, and the PRINT line.
        /// </summary>
        private static List<Page> TscPages(byte[] job)
        {
            var text = Encoding.ASCII.GetString(job);
            var pages = new List<Page>();
            for (int at = text.IndexOf("SIZE "); at >= 0; at = text.IndexOf("SIZE ", at))
            {
                var bitmapAt = text.IndexOf("BITMAP ", at);
                var fields = text.Substring(bitmapAt + "BITMAP ".Length, 40).Split(',');
                int width = int.Parse(fields[2]), height = int.Parse(fields[3]);
                var dataAt = bitmapAt + "BITMAP ".Length + string.Join(",", fields.Take(5)).Length + 1;
                var printAt = dataAt + width * height;
                pages.Add(new Page
                {
                    Header = text.Substring(at, bitmapAt - at),
                    Bitmap = new TscBitmap(width, height, job.Skip(dataAt).Take(width * height).ToArray()),
                    Print = text.Substring(printAt, text.IndexOf("\r\n", printAt + 2) + 2 - printAt)
                });
                at = printAt;
            }
            return pages;
        }

        /// <summary>
        /// The bitmap the render engine makes of a text on continuous 12 mm tape, as printed.
        /// </summary>
        private static byte[] Rendered(string text)
        {
            var engine = new RenderEngine { Dpi = 300 };
            engine.BeginPage(new Size(0, 12000), true);
            engine.DrawString(text, Alignment.Center, "Sans", 8, new Point(0, 0), new Size(0, 12000), false, false);
            return engine.ToBitmap(engine.EndPage()).Data;
        }

        [Fact]
        public void EditorFormatsTheTextAndEverySettingComesBackAtTheNextStart()
        {
            string folder;
            using (var app = new AppOnDevice())
            {
                folder = app.Folder;
                var screen = app.Do("tab 1", "screen");
                Assert.Contains("printCount_ValueField EditText: \"1\"", screen);
                Assert.Contains("fontSize_ValueField MvxSpinner: \"8\"", screen);
                Assert.DoesNotContain("settingsDistance", screen);
                Assert.DoesNotContain("sequenceSettingsGroup", screen);

                app.Do("type editText Rack A1", "selection editText 5 7", "tap boldButton", "tap underlineButton",
                    "selection editText 0 4", "tap italicButton", "selection editText 4 4", "tap buttonSequence", "tap alignRightButton");
                Assert.Contains("editText EditText: \"<i>Rack</i>{+1} <b><u>A1</u></b>\" aligned Right", app.Do("screen"));
                app.Do("selection editText 0 4", "tap italicButton");

                app.Choose("mode_ValueField", "User Entered Distance");
                app.Do("type distance_ValueField 1.5", "type gap_ValueField 0.25", "select font_ValueField 1", "select fontSize_ValueField 4",
                    "type printCount_ValueField 3", "type printSets_ValueField 2", "tap cutEach_BoolField", "type cutEvery_ValueField 2",
                    "tap cutAtEnd_BoolField", "tap inversePrint_BoolField", "tap debugBox_BoolField", "tap useSequence_BoolField",
                    "select sequenceType_ValueField 2", "type prefix_ValueField P-", "type valueElement 0a", "type suffix_ValueField -S",
                    "type increment_ValueField 2", "type repeat_ValueField 3", "tap reverse_BoolField", "tap reverseDisplay_BoolField");
                var settings = Path.Combine(app.Personal, "BannerSettings.json");
                var watch = Stopwatch.StartNew();
                while (!File.ReadAllText(settings).Contains("\"SequenceReverseDisplay\":\"True\"") && watch.ElapsedMilliseconds < 5000)
                {
                    Thread.Sleep(50);
                }
            }

            using (var app = new AppOnDevice(folder))
            {
                var screen = app.Do("tab 1", "screen");
                foreach (var shown in new[]
                {
                    "editText EditText: \"Rack{+1} <b><u>A1</u></b>\" aligned Right", "mode_ValueField MvxSpinner: \"User Entered Distance\"",
                    "distance_ValueField EditText: \"1.5\"", "gap_ValueField EditText: \"0.25\"", "font_ValueField MvxSpinner: \"Serif\"",
                    "fontSize_ValueField MvxSpinner: \"12\"", "printCount_ValueField EditText: \"3\"", "printSets_ValueField EditText: \"2\"",
                    "[x] \"Cut each\"", "cutEvery_ValueField EditText: \"2\"", "[x] \"Cut at end\"", "[x] \"Inverse\"", "[x] \"Debug box\"",
                    "[x] \"Sequence\"", "sequenceType_ValueField MvxSpinner: \"Base16 (0-9, A-F)\"", "preview_ValueField TextView: \"P-0A-S\"",
                    "increment_ValueField EditText: \"2\"", "repeat_ValueField EditText: \"3\"", "[x] \"Reverse\"", "[x] \"Reverse display\""
                })
                {
                    Assert.Contains(shown, screen);
                }

                screen = app.Do("tap cutEach_BoolField", "tap useSequence_BoolField", "select mode_ValueField 0", "screen");
                Assert.DoesNotContain("settingsCutEvery", screen);
                Assert.DoesNotContain("sequenceSettingsGroup", screen);
                Assert.DoesNotContain("settingsDistance", screen);
            }
        }

        [Fact]
        public void PrintToTscAsksFirstThenSendsEveryLabelOfEverySetWithItsCuts()
        {
            using (var printer = PrinterTests.StartPrinter("127.0.0.2", "TT130SMC"))
            using (var app = new AppOnDevice())
            {
                AddPrinter("TT130SMC", true);
                app.Do("tab 1", "select printer_ValueField 0", "type editText Rack A1", "type printCount_ValueField 3", "type printSets_ValueField 2",
                    "tap cutEach_BoolField", "type cutEvery_ValueField 2", "tap cutAtEnd_BoolField");

                Assert.Contains("dialog: TagPrint Xpress: Is the Continuous 12mm label stock loaded in the printer? [OK] [Cancel]", app.Do("menu action_print", "screen"));
                Assert.DoesNotContain("dialog:", app.Do("dialog Cancel", "wait 300", "screen"));
                Assert.Empty(printer.Jobs);

                Assert.Contains("dialog: : Printing...", app.Do("menu action_print", "dialog OK", "screen"));
                var pages = TscPages(Job(printer));
                Assert.DoesNotContain("Printing...", app.WaitFor("menu: action_print"));

                Assert.Equal(6, pages.Count);
                Assert.Equal(new[] { false, true, false, false, true, true }, pages.Select(p => p.Header.Contains("SET CUTTER 1")).ToArray());
                Assert.All(pages, p => Assert.Equal("\r\nPRINT 1\r\n", p.Print));
                Assert.All(pages, p => Assert.Equal(Rendered("<p dir=\"ltr\">Rack A1</p>"), p.Bitmap.Data));
                Assert.Contains(pages[0].Bitmap.Data, b => b != 0xFF);
            }
        }

        [Fact]
        public void PrintToCabSendsThePngOfTheTextAndALabelForEachCount()
        {
            using (var printer = PrinterTests.StartPrinter("127.0.0.2", "TTM430"))
            using (var app = new AppOnDevice())
            {
                AddPrinter("TTM430");
                app.Do("tab 1", "select printer_ValueField 0", "type editText Rack A1", "type printCount_ValueField 2", "menu action_print", "dialog OK");

                var job = Job(printer);
                var text = Encoding.ASCII.GetString(job);
                var pngAt = "dPNG;0\r\n\u001b:".Length;
                var png = BitmapFactory.DecodeByteArray(job, pngAt, text.IndexOf("\u001bend-of-data") - pngAt);
                Assert.Contains(Enumerable.Range(0, png.Width), x => Color.GetRedComponent(png.GetPixel(x, png.Height / 2)) < 128);
                Assert.Equal(2, text.Split("\nA 1\n").Length - 1);
            }
        }

        [Fact]
        public void SequenceFillsTheLabelsInOrderAndSavesTheNextStart()
        {
            using (var printer = PrinterTests.StartPrinter("127.0.0.2", "TT230SMC"))
            using (var app = new AppOnDevice())
            {
                AddPrinter("TT230SMC");
                app.Do("tab 1", "select printer_ValueField 0", "type editText {+1}", "type printCount_ValueField 4", "tap useSequence_BoolField",
                    "select sequenceType_ValueField 2", "type prefix_ValueField P-", "type valueElement 0e", "type suffix_ValueField -S",
                    "type repeat_ValueField 2", "tap reverseDisplay_BoolField", "menu action_print", "dialog OK");

                var pages = TscPages(Job(printer));
                var expected = new[] { "P-0F-S", "P-0F-S", "P-0E-S", "P-0E-S" }.Select(Rendered);
                Assert.Equal(expected, pages.Select(p => p.Bitmap.Data));
                Assert.Contains("valueElement EditText: \"10\"", app.WaitFor("\"10\""));

                printer.Dispose();
                using (var again = PrinterTests.StartPrinter("127.0.0.2", "TT230SMC"))
                {
                    app.Do("type increment_ValueField 3", "tap reverse_BoolField", "tap reverseDisplay_BoolField", "menu action_print", "dialog OK");
                    expected = new[] { "P-10-S", "P-10-S", "P-0D-S", "P-0D-S" }.Select(Rendered);
                    Assert.Equal(expected, TscPages(Job(again)).Select(p => p.Bitmap.Data));
                    Assert.Contains("valueElement EditText: \"0A\"", app.WaitFor("\"0A\""));
                }
            }
        }

        [Fact]
        public void MarkdownBoldsTheWholeLabelAndKeepsTheTextAroundIt()
        {
            Assert.Equal(Rendered("**Rack A1**"), Rendered("Rack **A1**"));
            Assert.NotEqual(Rendered("Rack A1"), Rendered("Rack **A1**"));
            Assert.Equal(Rendered("Rack A1"), Rendered("<p dir=\"ltr\">Rack A1</p>"));
        }

        [Fact]
        public void SequenceMarkupKeepsSymmetricOuterTagsAndReplacesOtherMixes()
        {
            var insert = typeof(BannerViewModel).GetMethod("InsertSequence", BindingFlags.NonPublic | BindingFlags.Static);
            Func<string, string> withSeven = text => (string)insert.Invoke(null, new object[] { text, "7" });

            Assert.Equal("A-**7**", withSeven("A-**{+1}**"));
            Assert.Equal("A-**7", withSeven("A-**{+1}"));
            Assert.Equal("7__", withSeven("{+1}__"));
            Assert.Equal("A-7", withSeven("A-**{+1}__"));
            Assert.Equal("7", withSeven("{//+1}"));
        }

        [Fact]
        public void PrintErrorsShowAsToastsAndEndThePrintingLine()
        {
            using (var app = new AppOnDevice())
            {
                Assert.Contains("toast: Unable to retrieve printer settings from the database.", app.Do("tab 1", "type editText Rack A1", "menu action_print", "screen"));

                var printer = PrinterTests.StartPrinter("127.0.0.2", "TT230SMC");
                AddPrinter("TT230SMC");
                app.Do("select printer_ValueField 0");
                Action<string> printShows = message =>
                {
                    app.Do("menu action_print", "dialog OK");
                    Assert.DoesNotContain("Printing...", app.WaitFor("toast: " + message));
                };

                app.Choose("mode_ValueField", "Die-Cut");
                app.Choose("material_ValueField", "Tape 50mm");
                printShows("The material selected is not defined in the labels database for this printer type.");
                app.Choose("mode_ValueField", "Continuous");
                app.Choose("material_ValueField", "Die-Cut 50x25mm");
                app.Choose("mode_ValueField", "Die-Cut");
                printShows("The material selected is not available for the mode.");
                app.Choose("mode_ValueField", "Continuous");
                app.Choose("material_ValueField", "Wide Tape 110mm");
                printShows("The material chosen is wider than the available print head.");
                app.Choose("material_ValueField", "Continuous 12mm");
                app.Do("type editText {+1}", "tap useSequence_BoolField", "select sequenceType_ValueField 0", "type valueElement 9");
                printShows("Bad format of sequence start value.");
                printer.Dispose();
                printShows("Printer is offline or not a qualified DrariLio printer.");

                // An error that comes while another app is on top shows too.
                app.Do("tab 4", "tap button5");
                Mvx.Resolve<IErrorReporter>().ReportError("Unable to Print the Banner");
                Assert.Contains("toast: Unable to Print the Banner", app.Do("screen"));
            }
        }

        [Fact]
        public void PrintToFileWritesEachLabelAsItsOwnPng()
        {
            using (var app = new AppOnDevice())
            {
                Mvx.Resolve<IRepository<Driver>>().Add(new Driver { Name = "PNG", OEM = PrinterManufacturer.File, PrintWidth = 104, Dpi = 300 });
                AddPrinter("PNG");
                app.Do("tab 1", "select printer_ValueField 0", "type editText Rack A1", "type printCount_ValueField 2", "menu action_print", "dialog OK");
                app.WaitFor("menu: action_print");

                var watch = Stopwatch.StartNew();
                while (Directory.GetFiles(app.SdCard, "output*.png").Length < 2 && watch.ElapsedMilliseconds < 15000)
                {
                    Thread.Sleep(50);
                }
                var files = Directory.GetFiles(app.SdCard, "output*.png");
                Assert.Equal(2, files.Length);
                var png = BitmapFactory.DecodeByteArray(File.ReadAllBytes(files[0]), 0, (int)new FileInfo(files[0]).Length);
                Assert.Equal(Rendered("Rack A1"), new RenderEngine().ToBitmap(File.ReadAllBytes(files[1])).Data);
                Assert.Equal(UomHelper.UomToDots(12000, 300), png.Width);
            }
        }

        [Fact]
        public void LoadedSettingsFillMissingFontAndDebugBoxAndKeepThePrinter()
        {
            using (var app = new AppOnDevice())
            {
                AddPrinter("TT230SMC");
                app.Do("tab 1", "select printer_ValueField 0", "select font_ValueField 2", "tap debugBox_BoolField");
                File.WriteAllText(Path.Combine(app.Personal, "Settings", "partial.json"), "{\"Printer\":\"\",\"Text\":\"Partial\",\"PrintCount\":\"5\",\"BannerWidth\":\"0.625\"}");

                // The settings files write decimal points, whatever the phone's locale.
                var culture = CultureInfo.CurrentCulture;
                CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
                Mvx.Resolve<Cirrious.MvvmCross.Plugins.Messenger.IMvxMessenger>().Publish(new Core.Messages.LoadSettingsFileMessage(this, "Settings/partial.json"));
                CultureInfo.CurrentCulture = culture;
                var banner = ((Droid.Views.HomeView)app.Device.TopActivity).HomeViewModel.BannerViewModel;
                Assert.Equal("Arial", banner.Font);
                Assert.False(banner.UseDebugBox);
                Assert.Equal("Shelf", banner.Printer);
                Assert.Equal(5, banner.PrintCount);
                Assert.Equal("Partial", banner.Text);
                Assert.Equal(0.625f, banner.BannerWidth);
            }
        }
    }
}
