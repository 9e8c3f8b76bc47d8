/*
 * Lists the stored printers and checks whether each is reachable and qualified, on a timer every
 * 30 seconds. The list reloads whenever a RepositoryChanged<Printer> message arrives, and each
 * reload starts a check at once. PauseChecks and ResumeChecks stop and restart the timer. The
 * commands open the detail screen for a new or chosen printer, or delete one through the
 * repository.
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
    public class PrinterListViewModel : BaseViewModel
    {
        /// <summary>
        /// The period between checks. The constructor gives it to the timer as the due time, but
        /// the ReloadList call that follows resets the due time to zero, so the first check starts
        /// at once.
        /// </summary>
        private static readonly TimeSpan ConnectionTimeSpan = TimeSpan.FromSeconds(30);

        private readonly IRepositoryService<Printer> repository;
        private readonly IConnectionProvider factory;
        private readonly System.Threading.Timer timer;
        /// <summary>
        /// Kept in a field because the MvvmCross messenger holds subscriptions weakly, so the
        /// subscription lasts only while the token is referenced.
        /// </summary>
        private readonly MvxSubscriptionToken token;
        /// <summary>
        /// Taken by OnTimer so that only one check pass runs at a time when a pass outlasts the
        /// period or a reload triggers another.
        /// </summary>
        private readonly object lockObject = new object();
        private List<Printer> printers;

        public PrinterListViewModel(IRepositoryService<Printer> repository, 
            IConnectionProvider factory, 
            IMvxMessenger messenger)
        {
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }
            this.repository = repository;
            this.factory = factory;
            timer = new System.Threading.Timer(OnTimer, null, ConnectionTimeSpan, ConnectionTimeSpan);

            Printers = new List<Printer>();
            ReloadList();

            AddPrinterCommand = new MvxCommand(DoAddPrinter);
            PrinterSelectedCommand = new MvxCommand<Printer>(DoPrinterSelected);
            DeletePrinterCommand = new MvxCommand<Printer>(DoDeletePrinter);

            token = messenger.Subscribe<RepositoryChanged<Printer>>(OnRepositoryChanged);
        }

        private void OnRepositoryChanged(RepositoryChanged<Printer> message)
        {
            ReloadList();
        }

        /// <summary>
        /// Replaces the list with a new copy of the repository contents, then runs a check pass now
        /// and every 30 seconds after.
        /// </summary>
        private void ReloadList()
        {
            Printers = new List<Printer>(repository.GetAll());
            timer.Change(TimeSpan.Zero, ConnectionTimeSpan);
        }

        /// <summary>
        /// Stops the checks while the list is not shown.
        /// </summary>
        public void PauseChecks()
        {
            timer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// Starts the checks again at once when the list is shown.
        /// </summary>
        public void ResumeChecks()
        {
            timer.Change(TimeSpan.Zero, ConnectionTimeSpan);
        }

        /// <summary>
        /// Runs on a thread-pool thread and writes to the printer objects from there, one check at
        /// a time. Qualify is called only for reachable printers, so an unreachable one keeps its
        /// old Qualified value.
        /// </summary>
        private void OnTimer(object state)
        {
            lock (lockObject)
            {
                foreach (var p in Printers)
                {
                    var conn = factory.GetConnection(p);
                    p.Reachable = conn.Reachable;
                    if (p.Reachable)
                    {
                        p.Qualified = conn.Qualify();
                    }
                }
            }
        }

        public IMvxCommand AddPrinterCommand { get; private set; }

        public IMvxCommand PrinterSelectedCommand { get; private set; }

        public MvxCommand<Printer> DeletePrinterCommand { get; private set; }

        public List<Printer> Printers 
        { 
            get { return printers; } 
             
            set 
            { 
                printers = value; 
                RaisePropertyChanged(() => Printers); 
            } 
        }

        /// <summary>
        /// Leaves Printers as it is; the shown list changes only when ReloadList runs.
        /// </summary>
        private void DoDeletePrinter(Printer p)
        {
            repository.Delete(p);
		}

        /// <summary>
        /// Passes the printer's id as the navigation parameter that PrinterDetailViewModel.Init
        /// looks up; DoAddPrinter passes 0 to get a new printer.
        /// </summary>
        private void DoPrinterSelected(Printer printer)
        {
            ShowViewModel<PrinterDetailViewModel>(new { id = printer.Id });
        }

        private void DoAddPrinter()
        {
            ShowViewModel<PrinterDetailViewModel>(new { id = 0 });
        }
    }
}
