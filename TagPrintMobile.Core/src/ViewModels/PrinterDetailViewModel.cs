/*
 * Edits one printer. Init loads an existing printer by id or makes a new one with defaults. The
 * commands test the connection, validate and save, or delete after confirmation, and a save or a
 * delete closes the screen. Messages come from localized keys under this class's name and are
 * shown through the reporter. Init must run before IsEditing or the commands are used, since they
 * all read Printer.
 */
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core.Interaction;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Model;

namespace TagPrintMobile.Core.ViewModels
{
    public class PrinterDetailViewModel : BaseViewModel
    {
        private readonly IRepositoryService<Printer> repository;
        private readonly IConnectionProvider factory;
        private readonly IErrorReporter reporter;

        private Printer printer;

        public PrinterDetailViewModel(IRepositoryService<Printer> repository, 
            IConnectionProvider factory, IErrorReporter reporter)
        {
            this.repository = repository;
            this.factory = factory;
            this.reporter = reporter;
            TestConnectionCommand = new MvxCommand(DoTestConnection);
            SaveCommand = new MvxCommand(DoSave);
            DeleteCommand = new MvxCommand(DoDelete);

            ConfirmDeleteRequest = new InteractionRequest<Confirmation>();
        }

        public Printer Printer 
        {
            get { return printer; }

            private set
            {
                printer = value;
                RaisePropertyChanged(() => Printer);
            }
        }

        /// <summary>
        /// Read fresh from the driver repository on each access and gives driver names in
        /// repository order.
        /// </summary>
        public IList<string> AvailableDrivers
        {
            get
            {
                var repo = Mvx.Resolve<IRepository<Driver>>();
                return repo.GetAll().Select(d => d.Name).ToList();
            }
        }

        /// <summary>
        /// Id 0 marks a printer that has not been added yet; DoSave uses the same test to choose
        /// between add and update.
        /// </summary>
        public bool IsEditing
        {
            get { return Printer.Id != 0; }
        }

        /// <summary>
        /// Id 0 gives a new printer with port 9100, heat 0.85, speed 0 and the first available
        /// driver, or null if there is none. Any other id looks up the stored printer, and if none
        /// matches, Printer becomes null.
        /// </summary>
        public void Init(int id)
        {
            Printer = new Printer();
            if (id != 0)
            {
                Printer = repository.GetAll().FirstOrDefault(x => x.Id == id);
            }
            else
            {
                Printer.Port = 9100;
                Printer.Heat = 0.85f;
                Printer.Speed = 0;
                Printer.DriverName = AvailableDrivers.FirstOrDefault();
            }
        }

        public IMvxCommand TestConnectionCommand { get; private set; }

        public IMvxCommand SaveCommand { get; private set; }

        public IMvxCommand DeleteCommand { get; private set; }

        public MvxVisibility DeleteVisible
        {
            get
            {
                return MvxVisibility.Collapsed;
            }
        }

        public InteractionRequest<Confirmation> ConfirmDeleteRequest { get; private set; }

        /// <summary>
        /// Qualify is called only on a reachable device. The result is shown through the reporter
        /// even on success, so a reachable but unqualified device shows the fixed warning instead
        /// of the found text.
        /// </summary>
        private void DoTestConnection()
        {
            var conn = factory.GetConnection(Printer);
            var reachable = conn.Reachable;
            string msg;
            if (reachable)
            {
                msg = StringSource.GetText("PrinterFound");
                var qualified = conn.Qualify();
                if (!qualified)
                {
                    msg = "Not a qualified DrariLio Printer. You will not be allowed to print to this device.";
                }
            }
            else
            {
                msg = StringSource.GetText("PrinterNotFound");
            }
            reporter.ReportError(msg);
        }

        /// <summary>
        /// The checks run in order and stop at the first failure: name, host name and driver must
        /// be non-empty, then the port must be nonzero. Id 0 adds the printer and any other Id
        /// updates it, then the screen closes.
        /// </summary>
        private void DoSave()
        {
            if (string.IsNullOrEmpty(Printer.Name)
                || string.IsNullOrEmpty(Printer.HostName)
                || string.IsNullOrEmpty(Printer.DriverName))
            {
                var message = StringSource.GetText("FailedValidationMessage");
                reporter.ReportError(message);
                return;
            }
            if(Printer.Port == 0)
            {
                var message = StringSource.GetText("FailedPortMessage");
                reporter.ReportError(message);
                return;
            }
            if (Printer.Id == 0)
            {
                repository.Add(Printer);
            }
            else
            {
                repository.Update(Printer);
            }
            RequestClose();
        }

        /// <summary>
        /// Raises the confirmation request for a view to show; the callback runs when the view
        /// answers, and only a confirmed answer deletes the printer and closes the screen.
        /// </summary>
        private void DoDelete()
        {
            ConfirmDeleteRequest.Raise(
                new Confirmation("Are you sure you want to delete this printer", "Confirm"), 
                (confirm) => {
                    if(!confirm.Confirmed)
                    {
                        return;
                    }
                    repository.Delete(Printer);
                    RequestClose();
            });
        }
    }
}
