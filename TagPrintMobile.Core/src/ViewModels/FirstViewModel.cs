/*
 * A minimal view model with one bindable string that starts as a greeting and notifies on change.
 */
using Cirrious.MvvmCross.ViewModels;

namespace TagPrintMobile.Core.ViewModels
{
    public class FirstViewModel : MvxViewModel
    {
        public FirstViewModel()
        {
        }

        string _hello = "Hello MvvmCross";
        public string Hello
        {
            get { return _hello; }
            set { _hello = value; RaisePropertyChanged(() => Hello); }
        }
    }
}
