/*
 * Lists all TIA606 entries as a menu and routes a tapped entry one of three ways. It goes to the
 * patch panel menu, or has a settings file loaded and the tab switched through the messenger, or
 * opens the disclosure screen for that entry. The list is read only once, in the constructor,
 * which rejects a null repository or messenger.
 */
using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Messages;
using TagPrintMobile.Core.Model;

namespace TagPrintMobile.Core.ViewModels
{
    public class DataTopMenuViewModel : BaseViewModel
    {
        private readonly IRepository<TIA606> repository;
        private readonly IMvxMessenger messenger;
        private IList<TIA606> menuItems;

        public DataTopMenuViewModel(IRepository<TIA606> repository, IMvxMessenger messenger)
        {
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }
            if (messenger == null)
            {
                throw new ArgumentNullException("messenger");
            }
            ItemSelected = new MvxCommand<TIA606>(DoItemSelected);
            this.repository = repository;
            this.messenger = messenger;
            ReloadMenuItems();
        }

        public IMvxCommand ItemSelected { get; private set; }

        public IList<TIA606> MenuItems
        {
            get { return menuItems; }
            set
            {
                menuItems = value;
                RaisePropertyChanged(() => MenuItems);
            }
        }

        /// <summary>
        /// Copies the repository results into a new list, sets the field directly and raises the
        /// change itself rather than going through the setter.
        /// </summary>
        private void ReloadMenuItems()
        {
            var items = repository.GetAll();
            menuItems = new List<TIA606>(items);
            RaisePropertyChanged(() => MenuItems);
        }

        /// <summary>
        /// The order of the checks matters. An entry with a SubMenuName goes to the patch panel
        /// menu even if Create is set. A Create entry publishes its settings path, so DocName
        /// "a.json" gives "Settings/a.json", and then a tab switch. Any other entry opens
        /// DataDisclosureViewModel with its id and selected = true.
        /// </summary>
        private void DoItemSelected(TIA606 item)
        {
            if (!string.IsNullOrEmpty(item.SubMenuName))
            {
                ShowViewModel<PatchPanelMenuViewModel>();
                return;
            }
            if (item.Create)
            {
                messenger.Publish(new LoadSettingsFileMessage(this, "Settings/" + item.DocName));
                messenger.Publish(new SelectTabMessage(this));
                return;
            }

            ShowViewModel<DataDisclosureViewModel>(new { id = item.Id, selected = true });
        }
    }
}
