using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Droid
{
    /// <summary>
    /// Closes the screen that shows the given view model.
    /// </summary>
    public class DroidViewModelCloser : IViewModelCloser
    {
        public void RequestClose(IMvxViewModel viewModel)
        {
            Mvx.Resolve<IMvxAndroidViewPresenter>().Close(viewModel);
        }
    }
}
