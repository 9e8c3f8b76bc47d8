/*
 * Lists every tutorial, read once in the constructor, and opens the selected one in
 * TutorialViewModel. A null repository is rejected.
 */
using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Model;

namespace TagPrintMobile.Core.ViewModels
{
    public class TutorialListViewModel : BaseViewModel
    {
        public TutorialListViewModel(IRepository<Tutorial> repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }
            Tutorials = new List<Tutorial>(repository.GetAll());
            TutorialSelectedCommand = new MvxCommand<Tutorial>(DoShowTutorial);
        }

        public IList<Tutorial> Tutorials { get; private set; }

        public IMvxCommand TutorialSelectedCommand { get; private set; }

        /// <summary>
        /// Passes the title and text themselves as navigation parameters; they reach
        /// TutorialViewModel.Init as name and text, matched by parameter name.
        /// </summary>
        private void DoShowTutorial(Tutorial tutorial)
        {
            ShowViewModel<TutorialViewModel>(new { name=tutorial.Title, text=tutorial.Text });
        }
    }
}
