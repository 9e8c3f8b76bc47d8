namespace TagPrintMobile.Droid.Views
{
    #region

    using Android.App;
    using Android.OS;
    using Android.Views;
    using Android.Widget;

    using Cirrious.CrossCore;

    using TagPrintMobile.Core.ViewModels;
    using Cirrious.MvvmCross.Plugins.Messenger;
    using TagPrintMobile.Core.Messages;
    using Android.Content;
    using Cirrious.MvvmCross.Droid.Views;
    #endregion

    [Activity(Label = "Patch Panel Menu")]
    public class PatchPanelMenuView : MvxActivity
    {
        /// <summary>
        /// The token is held in a field because messenger subscriptions are weak by default.
        /// Dropping the token would let the subscription be collected.
        /// </summary>
        private readonly MvxSubscriptionToken selectTabToken;

        public PatchPanelMenuView()
        {
            var messenger = Mvx.Resolve<IMvxMessenger>();
            // The subscription is made in the constructor, before OnCreate, and runs on the main
            // thread so that Finish is called on the UI thread.
            this.selectTabToken = messenger.SubscribeOnMainThread<SelectTabMessage>(this.SelectTab);
        }

        private void SelectTab(SelectTabMessage msg)
        {
            // Only tab messages sent by this menu's view model close the screen. Messages from
            // other senders are ignored.
            if (msg.Sender is PatchPanelMenuViewModel)
            {
                this.Finish();
            }
        }

        #region Methods

        /// <summary>
        ///     The on create.
        /// </summary>
        /// <param name="bundle">
        ///     The bundle.
        /// </param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.PatchPanelMenuLayout);

            ActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Up navigation simply closes this activity. It does not navigate to a parent
                // screen.
                this.Finish();
            }
            return base.OnMenuItemSelected(featureId, item);
        }
#endregion
    }
}
