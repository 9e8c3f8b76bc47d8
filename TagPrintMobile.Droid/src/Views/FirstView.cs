namespace TagPrintMobile.Droid.Views
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Cirrious.MvvmCross.Binding.Droid.BindingContext;
    using Cirrious.MvvmCross.Droid.Views;
    using TagPrintMobile.Core.ViewModels;
    using TagPrintMobile.Droid.Views;

    /// <summary>
    /// Start screen showing the FirstView layout bound to its view model.
    /// </summary>
    [Activity(Label = "View for FirstViewModel")]
    public class FirstView : MvxActivity
    {
        public FirstView()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(Resource.Layout.FirstView);
        }
    }
}
