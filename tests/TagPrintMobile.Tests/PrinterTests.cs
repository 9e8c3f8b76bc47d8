using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using PrinterStandIn;
using TagPrintMobile.Core;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Model;
using Xunit;

namespace TagPrintMobile.Tests
{
    /// <summary>
    /// The Printers tab against printer stand-ins: a qualified model on 127.0.0.2, another model on
    /// 127.0.0.3, a qualified model that only serves its web page on 127.0.0.5 (and on 127.0.0.6,
    /// with a silent FTP port), and nothing on 127.0.0.4, 127.0.0.8 and 127.0.0.9.
    /// </summary>
    public class PrinterTests
    {
        public static LabelPrinter StartPrinter(string address, string model)
        {
            var printer = new LabelPrinter(address, model, Path.Combine(Path.GetTempPath(), "printer-" + Guid.NewGuid().ToString("N")));
            printer.Start();
            return printer;
        }

        private static void AddPrinter(string name, string host, string driver = "TT230SMC")
        {
            Mvx.Resolve<IRepositoryService<Printer>>().Add(new Printer { Name = name, HostName = host, Port = 9100, DriverName = driver, Heat = 0.5f, Speed = 0.5f });
        }

        [Fact]
        public void ListShowsEachPrinterWithItsStateOrTheEmptyMessage()
        {
            using (StartPrinter("127.0.0.2", "TT230SMC"))
            using (StartPrinter("127.0.0.3", "LX300"))
            using (var app = new AppOnDevice())
            {
                Assert.Contains("emptyPrinterListMessage TextView", app.Do("tab 2", "screen"));

                AddPrinter("Online", "127.0.0.2");
                AddPrinter("Other", "127.0.0.3");
                AddPrinter("Gone", "127.0.0.4");
                app.WaitFor("glyphicons_198_ok_green.png | \"Online\"");
                var screen = app.WaitFor("glyphicons_198_ok_gray.png | \"Other\"");

                Assert.Contains("glyphicons_197_remove_red.png | \"Gone\"", screen);
                Assert.DoesNotContain("emptyPrinterListMessage", app.Do("tab 0", "tab 2", "screen"));

                // Once the app is left, no check keeps the list alive.
                var list = ListOf(app);
                app.Do("back");
                var watch = Stopwatch.StartNew();
                while (list.IsAlive && watch.ElapsedMilliseconds < 5000)
                {
                    app.Do("wait 50");
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                Assert.False(list.IsAlive);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference ListOf(AppOnDevice app)
        {
            return new WeakReference(((Droid.Views.HomeView)app.Device.TopActivity).HomeViewModel.PrinterListViewModel);
        }

        [Fact]
        public void AddStartsFromTheDefaultsAndSavesOnlyAValidPrinter()
        {
            using (var app = new AppOnDevice())
            {
                var screen = app.Do("tab 2", "menu action_add", "screen");
                Assert.Contains("port_ValueField EditText: \"9100\"", screen);
                Assert.Contains("heat_SliderField SeekBar: 85/100", screen);
                Assert.Contains("driver_ValueField MvxSpinner: \"TT130SMC\"", screen);
                Assert.DoesNotContain("buttonDelete", screen);

                Assert.Contains("toast: Please enter a name, a host and a driver.", app.Do("menu action_save", "screen"));
                app.Do("type name_ValueField Shelf", "type hostname_ValueField 127.0.0.2", "type port_ValueField 0");
                Assert.Contains("toast: Please enter a port other than 0.", app.Do("menu action_save", "screen"));

                screen = app.Do("type port_ValueField 9101", "select driver_ValueField 2", "menu action_save", "screen");
                Assert.Contains("(PrinterListView)", screen);
                Assert.Contains("\"Shelf\"", screen);
                var saved = Mvx.Resolve<IRepository<Printer>>().First(p => p.Name == "Shelf");
                Assert.Equal(9101, saved.Port);
                Assert.Equal("TTM430", saved.DriverName);
            }
        }

        [Fact]
        public void EditShowsThePrinterAndTheListShowsTheChange()
        {
            using (var app = new AppOnDevice())
            {
                AddPrinter("Desk", "127.0.0.9");

                var screen = app.Do("tab 2", "item printerListView 0", "screen");
                Assert.Contains("name_ValueField EditText: \"Desk\"", screen);
                Assert.Contains("hostname_ValueField EditText: \"127.0.0.9\"", screen);
                Assert.Contains("buttonDelete Button", screen);

                screen = app.Do("type name_ValueField Desk 2", "menu action_save", "screen");
                Assert.Contains("\"Desk 2\"", screen);
            }
        }

        [Fact]
        public void TestConnectionSaysFoundNotFoundOrNotQualified()
        {
            using (StartPrinter("127.0.0.2", "TT230SMC"))
            using (StartPrinter("127.0.0.3", "LX300"))
            using (WebOnlyPrinter("127.0.0.5", "TTM430"))
            using (var app = new AppOnDevice())
            {
                app.Do("tab 2", "menu action_add");

                Assert.Contains("toast: Printer found.", app.Do("type hostname_ValueField 127.0.0.2", "tap testConnectionbutton", "screen"));
                Assert.Contains("toast: Printer found.", app.Do("type hostname_ValueField 127.0.0.5", "tap testConnectionbutton", "screen"));
                Assert.Contains("toast: Not a qualified", app.Do("type hostname_ValueField 127.0.0.3", "tap testConnectionbutton", "screen"));
                Assert.Contains("toast: Printer not found.", app.Do("type hostname_ValueField 127.0.0.4", "tap testConnectionbutton", "screen"));

                using (WebOnlyPrinter("127.0.0.6", "TTM430", true))
                {
                    var tap = Task.Run(() => app.Do("type hostname_ValueField 127.0.0.6", "tap testConnectionbutton", "screen"));
                    Assert.True(tap.Wait(5000), "Test Connection still waits for an FTP greeting");
                    Assert.Contains("toast: Printer found.", tap.Result);
                }
            }
        }

        [Fact]
        public void DeleteAsksFirstOnItsScreenAndNotFromTheList()
        {
            using (var app = new AppOnDevice())
            {
                AddPrinter("Desk", "127.0.0.9");

                var screen = app.Do("tab 2", "item printerListView 0", "tap buttonDelete", "screen");
                Assert.Contains("dialog: TagPrint Xpress: Are you sure you want to delete this printer [OK] [Cancel]", screen);
                Assert.Contains("(PrinterDetailView)", app.Do("dialog Cancel", "screen"));

                screen = app.Do("tap buttonDelete", "dialog OK", "screen");
                Assert.Contains("(PrinterListView)", screen);
                Assert.DoesNotContain("Desk", screen);

                AddPrinter("Shelf", "127.0.0.8");
                app.WaitFor("Shelf");
                Assert.DoesNotContain("Shelf", app.Do("longitem printerListView 0", "screen"));
                Assert.Empty(Mvx.Resolve<IRepository<Printer>>().GetAll());
            }
        }

        [Fact]
        public void StateIsOfflineBeforeInvalidAndHeatAndSpeedStayAboveZero()
        {
            var printer = new Printer { Qualified = true };
            Assert.Equal(PrinterState.Offline, printer.State);
            printer.Reachable = true;
            Assert.Equal(PrinterState.Online, printer.State);
            printer.Qualified = false;
            Assert.Equal(PrinterState.Invalid, printer.State);

            printer.Heat = 0;
            printer.Speed = -1;
            Assert.Equal(0.01f, printer.Heat);
            Assert.Equal("1%", printer.SpeedDescription);
        }

        /// <summary>
        /// A printer without FTP, or whose FTP port greets with nothing and hangs up after 10 s: its
        /// job port takes connections and its web page names the model.
        /// </summary>
        private static IDisposable WebOnlyPrinter(string address, string model, bool silentFtp = false)
        {
            var job = new TcpListener(IPAddress.Parse(address), 9100);
            var web = new TcpListener(IPAddress.Parse(address), 80);
            var ftp = new TcpListener(IPAddress.Parse(address), 21);
            job.Start();
            web.Start();
            if (silentFtp)
            {
                ftp.Start();
                Task.Run(() =>
                {
                    while (true)
                    {
                        using (var client = ftp.AcceptTcpClient())
                        {
                            client.ReceiveTimeout = 10000;
                            try
                            {
                                client.GetStream().Read(new byte[1], 0, 1);
                            }
                            catch (IOException)
                            {
                            }
                        }
                    }
                });
            }
            Task.Run(() =>
            {
                while (true)
                {
                    using (var client = job.AcceptTcpClient())
                    {
                    }
                }
            });
            Task.Run(() =>
            {
                while (true)
                {
                    using (var client = web.AcceptTcpClient())
                    {
                        var page = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/html\r\n\r\n<html>" + model + "</html>");
                        client.GetStream().Read(new byte[1024], 0, 1024);
                        client.GetStream().Write(page, 0, page.Length);
                    }
                }
            });
            return new Listeners(job, web, ftp);
        }

        private sealed class Listeners : IDisposable
        {
            private readonly TcpListener[] listeners;

            public Listeners(params TcpListener[] listeners)
            {
                this.listeners = listeners;
            }

            public void Dispose()
            {
                foreach (var listener in listeners)
                {
                    listener.Stop();
                }
            }
        }
    }
}
