// The host's part, as a phone does it: start the app's launcher activity on the device stand-in
// and hand the console to the device. The device folder is the first argument or TAGPRINT_DEVICE
// (default ./device).
using System;
using Android.App;

namespace TagPrintHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var folder = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("TAGPRINT_DEVICE") ?? "device";
            var device = Device.Boot(typeof(TagPrintMobile.Droid.SplashScreen).Assembly, folder);
            device.Run(Console.In, Console.Out);
            device.Shutdown();
        }
    }
}
