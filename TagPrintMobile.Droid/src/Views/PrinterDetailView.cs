using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Plugins.Messenger;
using TagPrintMobile.Core.Interaction;
using TagPrintMobile.Core.Messages;
using TagPrintMobile.Core.ViewModels;
using Cirrious.MvvmCross.Droid.Views;

namespace TagPrintMobile.Droid.Views
{
    /// <summary>
    /// Activity that adds or edits one printer, with save from the menu and a delete confirmation.
    /// </summary>
    [Activity(Label = "Printer", WindowSoftInputMode = SoftInput.AdjustPan)]
    public class PrinterDetailView : MvxActivity
    {
        public new PrinterDetailViewModel ViewModel
        {
            get { return (PrinterDetailViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

		public override bool OnMenuItemSelected (int featureId, IMenuItem item)
		{
			// The action bar Up icon closes this activity and then hands the event to the base
			// class.
			if (item.ItemId == global::Android.Resource.Id.Home)
			{
				// back icon in action bar selected
				this.Finish();
			}
			return base.OnMenuItemSelected(featureId, item);
		}

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.printerDetailView);

			this.ActionBar.SetDisplayHomeAsUpEnabled(true);

            ViewModel.ConfirmDeleteRequest.Raised += ConfirmDeleteRequestOnRaised;

            // The delete button is shown only when an existing printer is being edited.
            if (ViewModel.IsEditing)
            {
                var buttonDelete = FindViewById<Button>(Resource.Id.buttonDelete);
                buttonDelete.Visibility = ViewStates.Visible;
            }
        }

        protected override void OnDestroy()
        {
            ViewModel.ConfirmDeleteRequest.Raised -= ConfirmDeleteRequestOnRaised;
            base.OnDestroy();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var inflater = new MenuInflater(this);
            inflater.Inflate(Resource.Menu.printerdetailview, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_save)
            {
                ViewModel.SaveCommand.Execute();
            }
            return true; // to stop propagation
        }

        /// <summary>
        /// Shows an OK/Cancel dialog that writes the choice into the Confirmation and then calls
        /// back to the view model.
        /// </summary>
        private void ConfirmDeleteRequestOnRaised(object sender, InteractionRequestedEventArgs args)
        {
            var confirm = args.Context as Confirmation;
            if (confirm == null)
            {
                return;
            }

            var builder = new AlertDialog.Builder(this);
            builder.SetTitle("TagPrint Xpress");
            builder.SetMessage(confirm.Content);
            builder.SetPositiveButton("OK", (o, eventArgs) =>
            {
                confirm.Confirmed = true;
                args.Callback.Invoke();
                // The builder is disposed only after the callback has run, and only when one of
                // the two buttons is pressed.
                builder.Dispose();
            });
            builder.SetNegativeButton("Cancel", (o, eventArgs) =>
            {
                confirm.Confirmed = false;
                args.Callback.Invoke();
                builder.Dispose();
            });
            builder.Show();
        }
    }
}
