using Android.App;
using Android.OS;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using TagPrintMobile.Core.Messages;
using Cirrious.MvvmCross.Droid.Views;

namespace TagPrintMobile.Droid.Views
{
    /// <summary>
    /// Base class for screens that print: it shows a blocking spinner while a print job is running
    /// and passes ShowHide messages to the subclass.
    /// </summary>
    public abstract class BasePrintActivity : MvxActivity
    {
        private readonly IMvxMessenger messenger;
        private MvxSubscriptionToken printStartToken;
        private MvxSubscriptionToken printEndToken;
        private MvxSubscriptionToken showHideToken;
        private ProgressDialog dialog;

        protected BasePrintActivity()
        {
            messenger = Mvx.Resolve<IMvxMessenger>();
            // Subscriptions are made in the constructor and released in OnDestroy.
            printStartToken = messenger.SubscribeOnMainThread<PrintJobStarted>(PrintStartedHandler);
            printEndToken = messenger.SubscribeOnMainThread<PrintJobEnded>(PrintEndHandler);
            showHideToken = messenger.SubscribeOnMainThread<ShowHideMessage>(ShowHide);
        }

        protected abstract void ShowHide(ShowHideMessage msg);

        protected override void JavaFinalize()
        {
            // the binding context has to be cleared here or the app crashes
            if (BindingContext != null) BindingContext.ClearAllBindings();
            base.JavaFinalize();
        }

        protected override void OnDestroy()
        {
            messenger.Unsubscribe<PrintJobStarted>(printStartToken);
            messenger.Unsubscribe<PrintJobEnded>(printEndToken);
            messenger.Unsubscribe<ShowHideMessage>(showHideToken);
            base.OnDestroy();
        }

        private void PrintStartedHandler(PrintJobStarted msg)
        {
            // Only jobs started by this activity's view model open the spinner, so other screens
            // do not show one.
            if (msg.Sender != ViewModel)
            {
                return;
            }
            dialog = new ProgressDialog(this);
            dialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            dialog.SetMessage("Printing...");
            // The dialog cannot be cancelled, so it only closes when PrintJobEnded arrives.
            dialog.SetCancelable(false);
            dialog.Show();
        }

        private void PrintEndHandler(PrintJobEnded msg)
        {
            // Every PrintJobEnded closes the open dialog whatever its sender; clearing the field
            // makes a second end message do nothing.
            if (dialog != null)
            {
                dialog.Dismiss();
                dialog = null;
            }
        }
    }
}
