using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using TagPrintMobile.Core.Messages;
using Cirrious.MvvmCross.Droid.Views;
using TagPrintMobile.Core.ViewModels;

namespace TagPrintMobile.Droid.Views
{
    /// <summary>
    /// Hosts the five app tabs and keeps the options menu and tab highlight matched to the selected
    /// tab.
    /// </summary>
    [Activity(Label = "TagPrint Xpress Data")]
    public class HomeView : MvxTabActivity
    {
        private readonly MvxSubscriptionToken selectTabToken;
        private readonly IMvxMessenger messenger;

        public HomeView()
        {
            // Subscribing in the constructor means tab switch requests are received before
            // OnCreate has run; OnDestroy is where the subscription is released.
            messenger = Mvx.Resolve<IMvxMessenger>();
            selectTabToken = messenger.SubscribeOnMainThread<SelectTabMessage>(SelectTab);
        }

        public HomeViewModel HomeViewModel
        {
            get { return ViewModel as HomeViewModel; }
        }

        private void SelectTab(SelectTabMessage msg)
        {
            // Banner requests go to tab 0, which holds the first tab added in OnCreate; any change
            // to the AddTab order must be matched here.
            if (msg.Sender is BannerViewModel)
            {
                TabHost.CurrentTab = 0;
                return;
            }

            // Requests from the data or patch panel menus go to tab 1; any other sender leaves the
            // current tab unchanged.
            if (msg.Sender is DataTopMenuViewModel || msg.Sender is PatchPanelMenuViewModel)
            {
                TabHost.CurrentTab = 1;
            }
        }

        private void AddTab(string title, Drawable drawable, Intent intent)
        {
            // The tag is "tab" plus the title, so two tabs with the same title would get the same
            // tag.
            var tabSpec = TabHost.NewTabSpec("tab" + title);

            var inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
            // Inflating with a null root leaves the layout params unset, so the tab widget sizes
            // the indicator itself.
            var view = inflater.Inflate(Resource.Layout.homeview_tab, null);
            var tab_text = view.FindViewById<TextView>(Resource.Id.tab_title);
            var tab_icon = view.FindViewById<ImageView>(Resource.Id.tab_icon);

            tab_text.Text = title;
            tab_icon.SetImageDrawable(drawable);
            tab_icon.SetScaleType(ImageView.ScaleType.FitCenter);

            tabSpec.SetIndicator(view);
            tabSpec.SetContent(intent);

            TabHost.AddTab(tabSpec);
        }

        protected override void OnDestroy()
        {
            messenger.Unsubscribe<SelectTabMessage>(selectTabToken);
            base.OnDestroy();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.homeview);

            AddTab("Data", Resources.GetDrawable(Resource.Drawable.ImportData), CreateIntentFor(HomeViewModel.DataTopMenuViewModel));
            AddTab("Create", Resources.GetDrawable(Resource.Drawable.NewLabel), CreateIntentFor(HomeViewModel.BannerViewModel));
            AddTab("Printers", Resources.GetDrawable(Resource.Drawable.Printers), CreateIntentFor(HomeViewModel.PrinterListViewModel));
            AddTab("Tutorial", Resources.GetDrawable(Resource.Drawable.Tutorial), CreateIntentFor(HomeViewModel.TutorialListViewModel));
            AddTab("More", Resources.GetDrawable(Resource.Drawable.Settings), CreateIntentFor(HomeViewModel.AboutViewModel));

            // The menu is rebuilt on each tab change because PrepareMenu picks the menu resource
            // from the current tab index.
            TabHost.TabChanged += (sender, args) =>
            {
                SetTabColor();
                InvalidateOptionsMenu();
            };

            // This is called once here because TabChanged does not fire for the tab that is
            // selected at startup.
            SetTabColor();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Menu clicks are forwarded to the activity inside the current tab, since that
            // activity owns the command for the item.
            return CurrentActivity.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return PrepareMenu(menu);
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            // Clearing first stops items from stacking up each time InvalidateOptionsMenu triggers
            // a rebuild.
            menu.Clear();
            return PrepareMenu(menu);
        }

        private bool PrepareMenu(IMenu menu)
        {
            var inflater = new MenuInflater(this);

            // Tab 1 shows the patch panel label action and tab 2 the add action; every other tab
            // gets the default menu.
            int tab = TabHost.CurrentTab;
            if (tab == 1)
            {
                inflater.Inflate(Resource.Menu.addpatchpanellabel, menu);
            }
            else if (tab == 2)
            {
                inflater.Inflate(Resource.Menu.add, menu);
            }
            else
            {
                inflater.Inflate(Resource.Menu.homeview, menu);
            }
            return true;
        }

        /// <summary>
        /// All tabs are reset to the unselected colour before the current one is marked, so only
        /// one tab appears selected.
        /// </summary>
        public void SetTabColor()
        {
            for (int i = 0; i < TabHost.TabWidget.ChildCount; i++)
            {
                TabHost.TabWidget.GetChildAt(i).SetBackgroundColor(Color.WhiteSmoke);
            }
            TabHost.TabWidget.GetChildAt(TabHost.CurrentTab).SetBackgroundColor(Color.LightGray);
        }
    }
}
