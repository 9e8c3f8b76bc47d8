namespace TagPrintMobile.Droid.Views
{
    using Android.App;
    using Android.Content;
    using Android.Widget;
    using Cirrious.MvvmCross.Droid.Views;

    using System;
    using Android.OS;
    using Java.IO;

    using Path = System.IO.Path;

    [Activity(Label = "About")]
    public class AboutView : MvxActivity
    {
        public AboutView()
        {
            
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.AboutView);
            // The package name must match the app's own package or GetPackageInfo throws.
            var package = PackageManager.GetPackageInfo("com.tordaro.TagPrintXpressData", Android.Content.PM.PackageInfoFlags.MetaData);
            var versionNumber = package.VersionName + " (b" + package.VersionCode + ")";

            var versionNumberView = this.FindViewById<TextView>(Resource.Id.AboutVersionTextView);
            versionNumberView.Text = "Version: " + versionNumber;

            var helpButton = this.FindViewById<Button>(Resource.Id.button4);
            // Sends feedback by email; message/rfc822 limits the chooser to email apps.
            helpButton.Click += (sender, e) =>
                                    {
                                        var sendIntent = new Intent(Intent.ActionSend);

                                        sendIntent.PutExtra(Intent.ExtraEmail, new[] { "feedback@support.example" });
                                        sendIntent.PutExtra(Intent.ExtraSubject, "TagPrint Xpress Feedback");
                                        sendIntent.PutExtra(Intent.ExtraText, "Enter your feedback or support questions here.");

                                        sendIntent.SetType("message/rfc822");
                                        this.StartActivity(sendIntent);
                                    };


            var manualButton = this.FindViewById<Button>(Resource.Id.button3);
            manualButton.Click += (sender, e) =>
            {
                var intent = new Intent(this, typeof(UserManualView));
                this.StartActivity(intent);
            };

            var quickStartButton = this.FindViewById<Button>(Resource.Id.button5);
            quickStartButton.Click += (sender, e) =>
            {
                // Only a missing PDF viewer is caught; the file itself is assumed to have been
                // copied by Setup.
                try
                {
                    var filename = "TagPrint_Xpress_Data_QuickStart.pdf";

                    var path = Android.OS.Environment.ExternalStorageDirectory.Path;
                    var outputFile = Path.Combine(path, filename);

                    var file = new Java.IO.File(outputFile);
                    Android.Net.Uri uri = Android.Net.Uri.FromFile(file);

                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetDataAndType(uri, "application/pdf");
                    intent.SetFlags(ActivityFlags.ClearTop);

                    StartActivity(intent);
                }
                catch (ActivityNotFoundException)
                {
                    var builder = new AlertDialog.Builder(this);
                    builder.SetTitle("TagPrint Xpress");
                    builder.SetMessage("No application found to display file");
                    builder.SetPositiveButton("OK", delegate(object o, DialogClickEventArgs eventArgs)
                    {
                        builder.Dispose();
                    });

                    builder.Show();
                }             
            };
        }
    }
}
