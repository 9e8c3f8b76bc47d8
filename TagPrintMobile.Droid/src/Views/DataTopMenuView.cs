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
    /// Shows the data menu layout; its bindings are declared in the layout.
    /// </summary>
    [Activity(Label = "Data Menu")]
    public class DataTopMenuView : MvxActivity
    {
        public DataTopMenuView()
        {
        }
        
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            this.SetContentView(Resource.Layout.DataTopMenuView);
        }   
    }

}
