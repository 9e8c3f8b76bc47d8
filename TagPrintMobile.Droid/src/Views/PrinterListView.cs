using Android.App;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using TagPrintMobile.Core.ViewModels;

namespace TagPrintMobile.Droid.Views
{
    /// <summary>
    /// Lists the saved printers and shows a message in place of the list when there are none.
    /// </summary>
    [Activity(Label = "Printers")]
    public class PrinterListView : MvxActivity
    {
        public new PrinterListViewModel ViewModel
        {
            get { return (PrinterListViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.printerListView);
        }

        protected override void OnResume()
        {
            // The empty message is rechecked on every resume, so it reflects printers added or
            // deleted on the detail screen.
            UpdateEmptyListMessage();
            ViewModel.ResumeChecks();
            base.OnResume();
        }

        protected override void OnPause()
        {
            ViewModel.PauseChecks();
            base.OnPause();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_add)
            {
                ViewModel.AddPrinterCommand.Execute();
            }
            return true; // to stop propagation
        }

        /// <summary>
        /// The message is shown only at a count of zero; it is not refreshed while the activity
        /// stays in the foreground.
        /// </summary>
        private void UpdateEmptyListMessage()
        {
            var emptyListMessage = FindViewById<TextView>(Resource.Id.emptyPrinterListMessage);
            if (ViewModel.Printers.Count == 0)
            {
                emptyListMessage.Visibility = ViewStates.Visible;
            }
            else
            {
                emptyListMessage.Visibility = ViewStates.Gone;
            }
        }
    }
}
