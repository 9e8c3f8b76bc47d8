namespace TagPrintMobile.Droid.Views
{
    using Android.App;
    using Android.OS;

    using Cirrious.MvvmCross.Droid.Views;

    using TagPrintMobile.Core.ViewModels;

    [Activity(Label = "Tutorials")]
    public class TutorialView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.TutorialLayout);

            // Enables the action bar Up arrow, which OnMenuItemSelected handles.
            ActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        public override bool OnMenuItemSelected(int featureId, global::Android.Views.IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The Home item closes the activity. The base call still runs for every item, Home
                // included.
                this.Finish();
            }
            return base.OnMenuItemSelected(featureId, item);
        }
    }
}
