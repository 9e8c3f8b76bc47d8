/*
 * Closes the screen of a given view model; BaseViewModel.RequestClose resolves it from the
 * container.
 */
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core.ViewModels;

namespace TagPrintMobile.Core.Interfaces
{
    public interface IViewModelCloser
    {
        void RequestClose(IMvxViewModel viewModel);
    }
}
