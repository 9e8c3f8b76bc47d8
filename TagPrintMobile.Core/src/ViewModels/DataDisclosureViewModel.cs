/*
 * Shows the document name of one TIA606 entry, chosen by the id that is passed when navigating
 * here.
 */
using System.Linq;
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Model;

namespace TagPrintMobile.Core.ViewModels
{
    public class DataDisclosureViewModel : BaseViewModel
    {
        private readonly IRepository<TIA606> repository;
        private string docName;

        public DataDisclosureViewModel(IRepository<TIA606> repository)
        {
            this.repository = repository;
        }

        public string DocName
        {
            get { return docName; }
            private set
            {
                docName = value;
                RaisePropertyChanged(() => DocName);
            }
        }

        /// <summary>
        /// Called with the navigation parameters. It scans all entries for the id; if none matches,
        /// DocName stays null and no change is raised. The selected flag is not read.
        /// </summary>
        public void Init(int id, bool selected)
        {
            var matches = repository.GetAll().Where(x => x.Id == id);
            var tia = matches.FirstOrDefault();
            if (tia == null)
            {
                return;
            }
            DocName = tia.DocName;
        }
    }
}
