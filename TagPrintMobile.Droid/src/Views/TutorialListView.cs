namespace TagPrintMobile.Droid.Views
{
    using Android.App;
    using Android.OS;

    using Cirrious.MvvmCross.Droid.Views;

    using TagPrintMobile.Core.ViewModels;

    [Activity(Label = "Tutorials")]
    public class TutorialListView : MvxActivity
    {
        /// <summary>
        /// The layout is set after base.OnCreate so that the MvvmCross view model is already bound
        /// when the layout inflates.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.TutorialListLayout);
        }
    }
}
