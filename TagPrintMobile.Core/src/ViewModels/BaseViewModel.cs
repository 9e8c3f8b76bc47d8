/*
 * Base class for the app's view models. It gives each one a title, localized text lookup keyed by
 * the concrete class name, a close command and the error reporter. Title starts from the localized
 * "Title" key, and subclasses replace it with ChangeTitle, which notifies bindings.
 */
using System.Linq.Expressions;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Core.ViewModels
{
    public abstract class BaseViewModel : MvxViewModel
    {
        private string title;

        protected BaseViewModel()
        {
            title = StringSource.GetText("Title");
        }

        protected void ChangeTitle(string newTitle)
        {
            title = newTitle;
            RaisePropertyChanged(() => Title);
        }

        public IMvxLanguageBinder StringSource
        {
            // A new binder is built on each read, and GetType() gives the derived class, so a
            // PrinterDetailViewModel looks up its keys under its own name.
            get { return new MvxLanguageBinder(Constants.GeneralNamespace, GetType().Name); }
        }

        public string Title
        {
            get { return title; }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(RequestClose);
            }
        }

        protected void RequestClose()
        {
            var closer = Mvx.Resolve<IViewModelCloser>();
            closer.RequestClose(this);
        }

        protected IErrorReporter Reporter
        {
            get { return Mvx.Resolve<IErrorReporter>(); }
        }
    }
}
