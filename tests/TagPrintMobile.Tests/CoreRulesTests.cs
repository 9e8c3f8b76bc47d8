using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Cirrious.CrossCore;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.Plugins.Sqlite;
using Newtonsoft.Json;
using SkiaSharp;
using TagPrintMobile.Core;
using TagPrintMobile.Core.Extensions;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Label;
using TagPrintMobile.Core.Messages;
using TagPrintMobile.Core.Model;
using TagPrintMobile.Core.Printing;
using TagPrintMobile.Core.Sequence;
using TagPrintMobile.Core.Settings;
using TagPrintMobile.Droid.Services;
using Xunit;

namespace TagPrintMobile.Tests
{
    /// <summary>
    /// A temporary HOME for one test class; its Documents folder is the Personal folder where the
    /// file store and the SQLite factory keep their files.
    /// </summary>
    public sealed class CoreRulesHome : IDisposable
    {
        private readonly string home = Environment.GetEnvironmentVariable("HOME");

        public CoreRulesHome()
        {
            Folder = Path.Combine(Path.GetTempPath(), "tagprint-rules-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "Documents"));
        }

        public string Folder { get; private set; }

        /// <summary>
        /// Points HOME here and starts an empty IoC container with the Sqlite plugin loaded.
        /// </summary>
        public void Use()
        {
            Environment.SetEnvironmentVariable("HOME", Folder);
            MvxSimpleIoCContainer.Initialize();
            new Cirrious.MvvmCross.Plugins.Sqlite.PluginLoader().EnsureLoaded();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", home);
            Directory.Delete(Folder, true);
        }
    }

    public class SequenceCoreRulesTests
    {
        private static SequenceParameters From(string start)
        {
            return new SequenceParameters { Start = start, Increment = 1, Repeat = 1 };
        }

        /// <summary>
        /// The sequence's values, with Next between them.
        /// </summary>
        private static string[] Values(SequenceBase sequence, int count)
        {
            var values = new string[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = sequence.Value;
                sequence.Next();
            }
            return values;
        }

        [Fact]
        public void EachBaseCountsInItsOwnDigits()
        {
            Assert.Equal(new[] { "6", "7", "10" }, Values(new Base8Sequence(From("6")), 3));
            Assert.Equal(new[] { "8", "9", "10" }, Values(new Base10Sequence(From("8")), 3));
            // Typed in lower case, printed in upper case.
            Assert.Equal(new[] { "E", "F", "10" }, Values(new Base16Sequence(From("e")), 3));
            // A is zero: Y is 24, Z 25, and 26 is BA.
            Assert.Equal(new[] { "Y", "Z", "BA" }, Values(new Base26Sequence(From("Y")), 3));
            Assert.Equal(new[] { "Y", "Z", "10" }, Values(new Base36Sequence(From("y")), 3));
        }

        [Fact]
        public void ValuesKeepTheStartsWidthAfterAnySign()
        {
            Assert.Equal(new[] { "007", "010" }, Values(new Base8Sequence(From("007")), 2));
            Assert.Equal(new[] { "-002", "-001", "000" }, Values(new Base10Sequence(From("-002")), 3));
            Assert.Equal(new[] { "0FF", "100" }, Values(new Base16Sequence(From("0ff")), 2));
            // -AB is -1 with two digits; A pads as the zero digit.
            Assert.Equal(new[] { "-AB", "AA", "AB" }, Values(new Base26Sequence(From("-AB")), 3));
        }

        [Fact]
        public void PrefixAndSuffixGoAroundTheValueButNotTheCurrentValue()
        {
            var sequence = new Base10Sequence(new SequenceParameters { Prefix = "R", Suffix = "-A", Start = "09", Increment = 1, Repeat = 1 });

            Assert.Equal("R09-A", sequence.Value);
            Assert.Equal("09", sequence.CurrentValue);
            sequence.Next();
            Assert.Equal("R10-A", sequence.Value);
            Assert.Equal("10", sequence.CurrentValue);
        }

        [Fact]
        public void NextStepsByTheIncrementAfterRepeatValuesAndDownwardsWhenReversed()
        {
            Assert.Equal(new[] { "10", "15", "20" }, Values(new Base10Sequence(new SequenceParameters { Start = "10", Increment = 5, Repeat = 1 }), 3));

            var repeated = new Base10Sequence(new SequenceParameters { Start = "1", Increment = 1, Repeat = 3 });
            Assert.Equal(new[] { "1", "1", "1", "2", "2", "2", "3" }, Values(repeated, 7));
            // Reset goes back to the start and to the first of its repeats.
            repeated.Reset();
            Assert.Equal(new[] { "1", "1", "1", "2" }, Values(repeated, 4));

            Assert.Equal(new[] { "9", "7", "5" }, Values(new Base10Sequence(new SequenceParameters { Start = "9", Increment = 2, Repeat = 1, IsReverseOrder = true }), 3));
        }

        [Fact]
        public void NoneSequencePrintsNothingAndNeedsNoStart()
        {
            var none = new NoneSequence(new SequenceParameters { Prefix = "R", Suffix = "-A", Increment = 1, Repeat = 1 });
            none.Next();

            Assert.Equal(string.Empty, none.Value);
            Assert.Equal(string.Empty, none.CurrentValue);
        }

        [Fact]
        public void StartOutsideTheBasesDigitsThrows()
        {
            Assert.Throws<FormatException>(() => new Base8Sequence(From("8")));
            Assert.Throws<FormatException>(() => new Base10Sequence(From("1A")));
            Assert.Throws<FormatException>(() => new Base16Sequence(From("G")));
            Assert.Throws<FormatException>(() => new Base26Sequence(From("1")));
            Assert.Throws<FormatException>(() => new Base36Sequence(From("!")));
        }
    }

    /// <summary>
    /// Pages printed as BannerViewModel.PrintAsync prints them: a stored printer of a built-in
    /// driver, through PrinterProvider, the real drivers and RenderEngine, into a recording connection.
    /// Lengths are in thousandths of a millimetre; all built-in drivers print at 300 dpi.
    /// </summary>
    public class PrintCoreRulesTests : IClassFixture<CoreRulesHome>, IConnectionProvider
    {
        private readonly PrinterRepository printers;
        private RecordingConnection connection;

        public PrintCoreRulesTests(CoreRulesHome home)
        {
            home.Use();
            var factory = Mvx.Resolve<ISQLiteConnectionFactory>();
            this.printers = new PrinterRepository(factory);
            Mvx.RegisterSingleton<IRepository<Printer>>(this.printers);
            Mvx.RegisterSingleton<IRepository<Driver>>(new DriverRepository(factory));
            Mvx.RegisterType<IRenderEngine, RenderEngine>();
            Mvx.RegisterSingleton<IConnectionProvider>(this);
        }

        public IConnection GetConnection(IConnectable device)
        {
            return this.connection;
        }

        /// <summary>
        /// Prints one page with a text across the label on a phone whose locale writes decimal
        /// commas, and returns what the connection was sent: strings as strings, bytes as bytes.
        /// </summary>
        private List<object> PrintPage(string driverName, Printer settings, Label label, PrintOptions options)
        {
            this.connection = new RecordingConnection();
            settings.Name = Guid.NewGuid().ToString("N");
            settings.DriverName = driverName;
            this.printers.Add(settings);
            IPrinter printer = PrinterProvider.GetPrinterFor(settings.Name);
            LabelTemplate template = LabelTemplate.FromLabel(label);
            options.SheetData = template.SheetData;
            options.LabelMedia = template.SheetData.TTMedia;
            options.Speed = printer.Speed;
            options.Heat = printer.Heat;
            options.XOffset = printer.XOffset;
            options.YOffset = printer.YOffset;

            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                printer.BeginPrinting();
                printer.BeginPage(options, template);
                printer.DrawString("AB12", Alignment.Center, "Helvetica", 12, new Point(0, 0), template.LabelData.LabelSize, false, false);
                printer.EndPage(options);
                printer.EndPrinting();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            return this.connection.Sent;
        }

        /// <summary>
        /// Checks the numbers after the prefix on the first line that starts with it, to 3 decimals.
        /// </summary>
        private static void AssertLine(object text, string prefix, params double[] expected)
        {
            string line = ((string)text).Split('\n').First(l => l.StartsWith(prefix));
            double[] numbers = Regex.Matches(line.Substring(prefix.Length), @"-?\d+(\.\d+)?").Cast<Match>()
                .Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(expected.Length, numbers.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i], numbers[i], 3);
            }
        }

        /// <summary>
        /// 2 x 1 inches: a page of 600 x 300 dots, so a bitmap of 75 bytes a row and 300 rows,
        /// 25.4 mm high.
        /// </summary>
        private static Label DieCut()
        {
            return new Label { Width = 50800, Height = 25400, Columns = 1 };
        }

        [Fact]
        public void TscHeaderTakesSizeGapSpeedDensityCutterAndCount()
        {
            var sent = PrintPage("TT230SMC", new Printer { Speed = 0, Heat = 0.5f }, DieCut(),
                new PrintOptions { Count = 2, Margin = 2000, Gap = 3000, GapOffset = 1500, IsLast = true });

            Assert.Equal(4, sent.Count);
            // No page height: 25.4 mm of image + 2 mm margin, and no extra feed, as this is no 130.
            AssertLine(sent[0], "SIZE ", 104, 27.4);
            AssertLine(sent[0], "GAP ", 3, 1.5);
            // Speed 0 is stored as 0.01: 0.12 floors to 0, raised to 1; heat 0.5 * 15 = 7.5 floors to 7.
            AssertLine(sent[0], "SPEED ", 1);
            AssertLine(sent[0], "DENSITY ", 7);
            Assert.Contains("SET CUTTER OFF", (string)sent[0]);
            // x centres the image: 104 mm is 1228.3 dots, half 614.2, less half of 600 dots: 314;
            // y is half the 2 mm margin: 11.8 dots, so 11.
            AssertLine(sent[1], "BITMAP ", 314, 11, 75, 300, 1);
            Assert.Equal(75 * 300, ((byte[])sent[2]).Length);
            Assert.Equal("\r\nPRINT 2\r\n", sent[3]);

            // Two labels of 1 inch with a 0.1 inch gap: 53340 wide, 630 dots, 79 bytes a row.
            var label = new Label { Width = 25400, Height = 25400, Columns = 2, ColumnGap = 2540 };
            sent = PrintPage("TT230SMC", new Printer { Speed = 1, Heat = 1 }, label,
                new PrintOptions { Count = 3, Cut = true, PageSize = new Size(104, 40) });

            AssertLine(sent[0], "SIZE ", 104, 40);
            AssertLine(sent[0], "SPEED ", 12);
            AssertLine(sent[0], "DENSITY ", 15);
            AssertLine(sent[0], "SET CUTTER ", 3);
            // 614.2 less half of 79 * 8 dots: 298.
            AssertLine(sent[1], "BITMAP ", 298, 0, 79, 300, 1);
            Assert.Equal("\r\nPRINT 3\r\n", sent[3]);
        }

        [Fact]
        public void Tsc130FeedsExtraOnlyOnTheLastLabelOrACutWithoutAPageHeight()
        {
            Func<bool, bool, Size, object> header = (isLast, cut, page) => PrintPage("TT130SMC", new Printer(), DieCut(),
                new PrintOptions { Count = 1, IsLast = isLast, Cut = cut, PageSize = page })[0];

            AssertLine(header(false, false, Size.CreateEmpty()), "SIZE ", 54, 25.4);
            // 25.4 mm of image + 2.5 mm of feed.
            AssertLine(header(true, false, Size.CreateEmpty()), "SIZE ", 54, 27.9);
            AssertLine(header(false, true, Size.CreateEmpty()), "SIZE ", 54, 27.9);
            AssertLine(header(true, true, new Size(54, 30)), "SIZE ", 54, 30);
        }

        [Fact]
        public void TscBitmapOriginAddsDriverSheetAndPrinterOffsets()
        {
            var label = DieCut();
            label.MarginLeft = 12700;
            label.MarginTop = 2540;
            var sent = PrintPage("TT130SMC", new Printer { HorizontalOffset = 0.25f, VerticalOffset = 0.5f }, label,
                new PrintOptions { Count = 1, Margin = 2000 });

            // x: centred on 54 mm (637.8 dots, half 318.9, less 300) 18 + driver XOffset 100 (1.18
            // dots) 1 + MarginLeft 12700 (0.5 inch) 150 + printer 0.25 inch 75 = 244.
            // y: half the 2 mm margin 11 + driver YOffset 0 + MarginTop 2540 (0.1 inch) 30 +
            // printer 0.5 inch 150 = 191.
            AssertLine(sent[1], "BITMAP ", 244, 191, 75, 300, 1);
        }

        [Fact]
        public void CabJobUploadsThePngThenPrintsAndErasesIt()
        {
            var label = DieCut();
            label.MarginLeft = 1000;
            label.MarginTop = 1500;
            var settings = new Printer { Speed = 0.25f, Heat = 0.75f, HorizontalOffset = 0.25f, VerticalOffset = 0.5f };
            var sent = PrintPage("TTM430", settings, label, new PrintOptions { Count = 2, Margin = 2000, Gap = 3000 });

            Assert.Equal(3, sent.Count);
            var upload = (byte[])sent[0];
            var head = Encoding.ASCII.GetBytes("dPNG;0\r\n\u001b:");
            var tail = Encoding.ASCII.GetBytes("\u001bend-of-data");
            Assert.Equal(head, upload.Take(head.Length));
            Assert.Equal(tail, upload.Skip(upload.Length - tail.Length));
            using (var png = SKBitmap.Decode(upload.Skip(head.Length).Take(upload.Length - head.Length - tail.Length).ToArray()))
            {
                Assert.Equal(600, png.Width);
                Assert.Equal(300, png.Height);
            }
            // 0.25 * 200 = 50; 0.75 * 20 - 10 = 5.
            AssertLine(sent[1], "H ", 50, 5);
            // Not gap media: e. Height 25.4 mm image + 2 mm margin, + 3 mm gap, width 104.
            AssertLine(sent[1], "S e;", 0, 0, 27.4, 30.4, 104);
            // x: 104 / 2 - 75 bytes / 2 * 8 dots (25.4 mm) = 26.6, + driver XOffset 200 (0.2) +
            // MarginLeft 1 + printer 0.25 inch 6.35 = 34.15.
            // y: half the 2 mm margin 1 + driver YOffset 850 (0.85) + MarginTop 1500 floored to 1 +
            // printer 0.5 inch 12.7 = 15.55.
            AssertLine(sent[1], "I ", 34.15, 15.55, 0, 0);
            Assert.DoesNotContain("\nC ", (string)sent[1]);
            AssertLine(sent[1], "A ", 2);
            Assert.Equal(Encoding.ASCII.GetBytes("ePNG;*\n"), (byte[])sent[2]);

            label.TTMedia = LabelMedia.Gap;
            sent = PrintPage("TTM430", new Printer(), label, new PrintOptions { Count = 3, Cut = true });

            AssertLine(sent[1], "S l1;", 0, 0, 25.4, 25.4, 104);
            AssertLine(sent[1], "C ", 3);
            AssertLine(sent[1], "A ", 3);

            // At 203 dpi the 2 inch page is 406 dots, 51 bytes a row: x is 104 / 2 less 204 dots
            // (25.525 mm) = 26.475.
            Mvx.Resolve<IRepository<Driver>>().Add(new Driver { Name = "CAB203", OEM = PrinterManufacturer.CAB, PrintWidth = 104, Dpi = 203 });
            sent = PrintPage("CAB203", new Printer(), DieCut(), new PrintOptions { Count = 1 });

            AssertLine(sent[1], "I ", 26.475, 0, 0, 0);
        }

        [Fact]
        public void ModesSizeThePrintFromTheLabelTheTextOrTheEnteredDistance()
        {
            var template = LabelTemplate.FromLabel(new Label { Width = 50800, Height = 25400, RowGap = 3000, GapOffset = 1500, PaperWidth = 54, PaperHeight = 30 });
            Func<ContinuousMode, double[]> sizes = mode => new[]
            {
                template.WidthForMode(mode, 3, 0.5f), template.HeightForMaterial(mode), template.MarginForMode(mode, 0.5f),
                template.GapForMode(mode), template.GapOffsetForMode(mode)
            };

            Size paper = template.SheetData.GetPaperSizeMetrics();
            Assert.Equal(new double[] { 54000, 30000 }, new[] { paper.Width, paper.Height });
            Assert.Equal(new double[] { 50800, 25400, 0, 3000, 1500 }, sizes(ContinuousMode.DieCut));
            Assert.Equal(new double[] { 0, 25400, 0, 0, 0 }, sizes(ContinuousMode.Continuous));
            foreach (ContinuousMode mode in Enum.GetValues(typeof(ContinuousMode)).Cast<ContinuousMode>()
                .Where(m => m != ContinuousMode.DieCut && m != ContinuousMode.Continuous))
            {
                // 3 inches entered with a 0.5 inch gap: 2.5 inches printed, the gap as margin.
                Assert.Equal(new double[] { 63500, 25400, 12700, 0, 0 }, sizes(mode));
            }
        }

        /// <summary>
        /// Keeps what each Send gets.
        /// </summary>
        private sealed class RecordingConnection : IConnection
        {
            public readonly List<object> Sent = new List<object>();

            public bool Reachable
            {
                get { return true; }
            }

            public bool Qualify()
            {
                return true;
            }

            public bool Open()
            {
                return true;
            }

            public void Send(string data)
            {
                this.Sent.Add(data);
            }

            public void Send(byte[] data)
            {
                this.Sent.Add(data);
            }

            public void Close()
            {
            }
        }
    }

    public class StoreCoreRulesTests : IClassFixture<CoreRulesHome>
    {
        private readonly ISQLiteConnectionFactory factory;

        public StoreCoreRulesTests(CoreRulesHome home)
        {
            home.Use();
            new Cirrious.MvvmCross.Plugins.File.PluginLoader().EnsureLoaded();
            new Cirrious.MvvmCross.Plugins.Json.PluginLoader().EnsureLoaded();
            this.factory = Mvx.Resolve<ISQLiteConnectionFactory>();
        }

        [Fact]
        public void PrinterServiceAnnouncesEachChange()
        {
            var messenger = new MvxMessengerHub();
            var heard = new List<Printer>();
            var token = messenger.Subscribe<RepositoryChanged<Printer>>(m => heard.Add(m.Item));
            var service = new RepositoryService<Printer>(new PrinterRepository(this.factory), messenger);
            var printer = new Printer { Name = "Shelf" };

            service.Add(printer);
            Assert.Equal(new[] { printer }, heard);
            service.Update(printer);
            Assert.Equal(new[] { printer, printer }, heard);
            service.Delete(printer);
            Assert.Equal(new[] { printer, printer, printer }, heard);
            GC.KeepAlive(token);
        }

        [Fact]
        public void DriverRepositoryBringsBackTheBuiltInDriversAtEachConstruction()
        {
            var drivers = new DriverRepository(this.factory);
            drivers.Add(new Driver { Name = "Extra", PrintWidth = 50, Dpi = 203 });
            new PrinterRepository(this.factory).Add(new Printer { Name = "Kept" });
            Assert.Equal(4, drivers.Count);

            var builtIn = new[] { "TT130SMC TSC 54 300", "TT230SMC TSC 104 300", "TTM430 CAB 104 300" };
            Assert.Equal(builtIn, new DriverRepository(this.factory).GetAll().Select(d => d.Name + " " + d.OEM + " " + d.PrintWidth + " " + d.Dpi));
            // The printers share the file and stay.
            Assert.Contains(new PrinterRepository(this.factory).GetAll(), p => p.Name == "Kept");
        }

        /// <summary>
        /// Loads the settings until the background write has left the expected ones, or 5 s have passed.
        /// </summary>
        private static IDictionary<string, string> Saved(SettingsSaver saver, IDictionary<string, string> expected)
        {
            var watch = Stopwatch.StartNew();
            IDictionary<string, string> loaded = null;
            while (watch.ElapsedMilliseconds < 5000 && (loaded == null || !loaded.OrderBy(e => e.Key).SequenceEqual(expected.OrderBy(e => e.Key))))
            {
                Thread.Sleep(20);
                try
                {
                    loaded = saver.LoadSettings();
                }
                catch (JsonException)
                {
                    // read while being written
                }
            }
            return loaded;
        }

        [Fact]
        public void SettingsComeBackAsSavedAndTheNewestSaveWins()
        {
            var saver = new SettingsSaver("Settings/rules.json");
            Assert.Empty(saver.LoadSettings());

            var first = new Dictionary<string, string> { { "Text", "A1" }, { "Mode", "Continuous" } };
            saver.SaveSettings(first);
            Assert.Equal(first, Saved(saver, first));

            var newest = new Dictionary<string, string> { { "Text", "C3" } };
            saver.SaveSettings(new Dictionary<string, string> { { "Text", "B2" } });
            saver.SaveSettings(newest);
            Assert.Equal(newest, Saved(saver, newest));
            Thread.Sleep(200);
            Assert.Equal(newest, new SettingsSaver("Settings/rules.json").LoadSettings());
        }
    }
}
