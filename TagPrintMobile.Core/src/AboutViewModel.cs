/*
 * Exposes localized texts for the about screen and two commands that open the quick start and user
 * manual screens. Each text getter asks StringSource on every read, and StringSource is keyed by
 * this class's name, so the keys resolve under AboutViewModel.
 */
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core.ViewModels;

namespace TagPrintMobile.Core
{
    public class AboutViewModel : BaseViewModel
    {
        public AboutViewModel()
        {
            ShowQuickStartCommand = new MvxCommand(() => ShowViewModel<QuickStartViewModel>());
            ShowUserManualCommand = new MvxCommand(() => ShowViewModel<UserManualViewModel>());
        }

        public string AppTitle 
        { 
            get { return StringSource.GetText("AppTitle"); }
        }

        public string Copyright
        {
            get { return StringSource.GetText("Copyright"); }
        }

        public string AllRightsReserved
        {
            get { return StringSource.GetText("AllRightsReserved"); }
        }

        public IMvxCommand ShowQuickStartCommand { get; private set; }

        public IMvxCommand ShowUserManualCommand { get; private set; }
    }
}
