/*
 * Offers a fixed menu of panel types, each tied to a settings file name. On selection it asks,
 * through the messenger, for that file to be loaded and for the tab to switch.
 */
using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core.Messages;

namespace TagPrintMobile.Core.ViewModels
{
    /// <summary>
    /// An immutable menu entry: the title and the settings file name that DoMenuSelected prefixes
    /// with Settings/.
    /// </summary>
    public class PatchPanelMenuItem
    {
        public PatchPanelMenuItem(string title, string settingName)
        {
            Title = title;
            SettingName = settingName;
        }

        public string Title { get; private set; }
        public string SettingName { get; private set; }
    }

    public class PatchPanelMenuViewModel : BaseViewModel
    {
        private readonly IMvxMessenger messenger;

        public PatchPanelMenuViewModel(IMvxMessenger messenger)
        {
            if (messenger == null)
            {
                throw new ArgumentNullException("messenger");
            }
            this.messenger = messenger;

            // The list is built once here; MenuItems has no setter outside the class.
            MenuItems = new List<PatchPanelMenuItem>
                {
                    new PatchPanelMenuItem("RapidNet Patch Panel", "rapidnet.json"),
                    new PatchPanelMenuItem("RapidNet Cassette Long", "modular.json"),
                    new PatchPanelMenuItem("RapidNet Cassette Short", "cassette.json"),
                    new PatchPanelMenuItem("Universal Patch Panel", "universal.json"),
                    new PatchPanelMenuItem("Angled Patch Panel", "angled.json"),
                    new PatchPanelMenuItem("User Defined", "user_defined.json")
                };

            ItemSelectedCommand = new MvxCommand<PatchPanelMenuItem>(DoMenuSelected);
        }

        public IList<PatchPanelMenuItem> MenuItems { get; private set; }

        public IMvxCommand ItemSelectedCommand { get; private set; }

        /// <summary>
        /// Publishes two messages in order, both with this view model as the sender. First comes
        /// the load request, where "angled.json" becomes "Settings/angled.json", then the tab
        /// selection.
        /// </summary>
        private void DoMenuSelected(PatchPanelMenuItem item)
        {
            messenger.Publish(new LoadSettingsFileMessage(this, "Settings/" + item.SettingName));
            messenger.Publish(new SelectTabMessage(this));
        }
    }
}
