/*
 * Holds the five child view models of the home screen as bindable properties, one per section:
 * printers, banner, data menu, about and tutorials. The constructor builds each child through the
 * IoC container, so their constructor dependencies are injected. Building PrinterListViewModel
 * starts its printer check timer right away, and the other children read their repositories as
 * they are built.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core;

namespace TagPrintMobile.Core.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        private BannerViewModel bannerViewModel;
        private DataTopMenuViewModel dataTopMenuViewModel;
        private PrinterListViewModel printerListViewModel;
        private TutorialListViewModel tutorialListViewModel;
        private AboutViewModel aboutViewModel;

        public HomeViewModel()
        {
            // Mvx.IocConstruct makes a new instance on each call and fills its constructor
            // parameters from the container's registrations; the children are not shared with
            // other screens.
            PrinterListViewModel = Mvx.IocConstruct<PrinterListViewModel>();
            BannerViewModel = Mvx.IocConstruct<BannerViewModel>();
            DataTopMenuViewModel = Mvx.IocConstruct<DataTopMenuViewModel>();
            AboutViewModel = Mvx.IocConstruct<AboutViewModel>();
            TutorialListViewModel = Mvx.IocConstruct<TutorialListViewModel>();
        }

        /// <summary>
        /// Each setter raises a property change, so a view bound to a section picks up a replaced
        /// child.
        /// </summary>
        public BannerViewModel BannerViewModel
        {
            get { return bannerViewModel; }
            set
            {
                bannerViewModel = value;
                RaisePropertyChanged(() => BannerViewModel);
            }
        }

        public DataTopMenuViewModel DataTopMenuViewModel
        {
            get { return dataTopMenuViewModel; }
            set
            {
                dataTopMenuViewModel = value;
                RaisePropertyChanged(() => DataTopMenuViewModel);
            }
        }
    
        public PrinterListViewModel PrinterListViewModel
        {
            get { return printerListViewModel; }
            set
            {
                printerListViewModel = value;
                RaisePropertyChanged(() => PrinterListViewModel);
            }
        }

        public TutorialListViewModel TutorialListViewModel
        {
            get { return tutorialListViewModel; }
            set
            {
                tutorialListViewModel = value;
                RaisePropertyChanged(() => TutorialListViewModel);
            }
        }

        public AboutViewModel AboutViewModel
        {
            get { return aboutViewModel; }
            set
            {
                aboutViewModel = value;
                RaisePropertyChanged(() => AboutViewModel);
            }
        }        
    }
}
