using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Xunit;

namespace TagPrintMobile.Tests
{
    /// <summary>
    /// The app started from its launcher activity on the device stand-in, in its own device folder.
    /// </summary>
    public sealed class AppOnDevice : IDisposable
    {
        public AppOnDevice(string folder = null)
        {
            Folder = folder ?? Path.Combine(Path.GetTempPath(), "tagprint-" + Guid.NewGuid().ToString("N"));
            Device = Device.Boot(typeof(Droid.SplashScreen).Assembly, Folder);
        }

        public string Folder { get; private set; }

        public Device Device { get; private set; }

        public string Personal
        {
            get { return Path.Combine(Folder, "data", "Documents"); }
        }

        public string SdCard
        {
            get { return Path.Combine(Folder, "sdcard"); }
        }

        /// <summary>
        /// Runs the commands and returns what the device printed.
        /// </summary>
        public string Do(params string[] commands)
        {
            return string.Concat(commands.Select(Device.Command));
        }

        /// <summary>
        /// Selects the entry of a spinner by its text.
        /// </summary>
        public string Choose(string spinner, string entry)
        {
            var line = Do("screen").Split('\n').First(l => l.Contains(spinner + " MvxSpinner"));
            var index = line.Split(new[] { " of " }, 2, StringSplitOptions.None)[1].Split(new[] { ", " }, StringSplitOptions.None)
                .Select(e => e.Trim()).ToList().FindIndex(e => e.EndsWith("] " + entry));
            Assert.True(index >= 0, entry + " is not offered: " + line);
            return Do("select " + spinner + " " + index);
        }

        /// <summary>
        /// The screen once it shows the text, as work on other threads may take a while.
        /// </summary>
        public string WaitFor(string text)
        {
            var watch = Stopwatch.StartNew();
            string screen;
            while (!(screen = Do("screen")).Contains(text) && watch.ElapsedMilliseconds < 15000)
            {
                Thread.Sleep(50);
            }
            Assert.True(screen.Contains(text), "Not shown: " + text + "\n" + screen);
            return screen;
        }

        public void Dispose()
        {
            Device.Shutdown();
            Assert.Empty(Device.Crashes);
        }
    }
}
