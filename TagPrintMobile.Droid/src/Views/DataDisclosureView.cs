namespace TagPrintMobile.Droid.Views
{
    using Android.App;
    using Android.Content;
    using Android.Views;
    using Cirrious.MvvmCross.Droid.Views;
    using TagPrintMobile.Core.ViewModels;

    [Activity(Label = "DataDisclosure")]
    public class DataDisclosureView : MvxActivity
    {
        public DataDisclosureView()
        {
           
        }

        public new DataDisclosureViewModel ViewModel 
        { 
          get
          {
            return (DataDisclosureViewModel)base.ViewModel;
          }

          set
          {
            base.ViewModel = value;
          }
        } 

      /// <summary>
      /// Acts only as a launcher for the guide PDF: it finishes once the viewer opens, so the
      /// screen does not stay on the back stack, or once the alert that no viewer exists is closed.
      /// </summary>
      protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);            

            try
            {
                // DocName must be a file name present in the Docs folder that Setup fills.
                string path = "TagPrintXpress/Docs/" + this.ViewModel.DocName;
                
                var directory = Android.OS.Environment.ExternalStorageDirectory.Path;
                var outputFile = System.IO.Path.Combine(directory, path);
                var file = new Java.IO.File(outputFile);
                Android.Net.Uri uri = Android.Net.Uri.FromFile(file);
                Intent intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(uri, "application/pdf");
                intent.SetFlags(ActivityFlags.ClearTop);

                StartActivity(intent);
                this.Finish();
            }
            catch (ActivityNotFoundException)
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetTitle("TagPrint Xpress");
                builder.SetMessage("No application found to display file");
                builder.SetPositiveButton("OK", delegate(object o, DialogClickEventArgs eventArgs)
                {
                    builder.Dispose();
                    this.Finish();
                });

                builder.Show();
            }             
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
