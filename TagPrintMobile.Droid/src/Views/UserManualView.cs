namespace TagPrintMobile.Droid.Views
{
    using Android.App;
    using Android.OS;
    using Android.Views;
    using Android.Webkit;
    
    [Activity(Label = "UserManual")]
    public class UserManualView : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ActionBar.SetDisplayHomeAsUpEnabled(true);
            SetContentView(Resource.Layout.UserManualLayout);

            // JavaScript is enabled because the PDF is shown through the embedded Google Docs
            // viewer page, which needs scripts.
            var webview = FindViewById<WebView>(Resource.Id.userManualWeb);
            webview.Settings.JavaScriptEnabled = true;
            var url = "http://manuals.example/documents/manuals/userGuide_Android.pdf";

            webview.LoadUrl("http://docs.google.com/gview?embedded=true&url=" + url);
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                this.Finish();
            }
            return base.OnMenuItemSelected(featureId, item);
        }
    }
}
