/*
 * Shows the name and text of one tutorial, both given to Init from the navigation parameters.
 */
using TagPrintMobile.Core.Model;

namespace TagPrintMobile.Core.ViewModels
{
    public class TutorialViewModel : BaseViewModel
    {
        private string name;
        private string text;

        public TutorialViewModel()
        {
        }

        public string Name
        {
            get { return name; }
            private set
            {
                name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public string Text
        {
            get { return text; }
            private set
            {
                text = value;
                RaisePropertyChanged(() => Text);
            }
        }

        /// <summary>
        /// Sets both values through their private setters, so each one raises its own change
        /// notification.
        /// </summary>
        public void Init(string name, string text)
        {
            Name = name;
            Text = text;
        }
    }
}
