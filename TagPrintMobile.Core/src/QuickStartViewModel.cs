/*
 * A screen whose only behavior is to replace the default localized title with a fixed one.
 */
using TagPrintMobile.Core.ViewModels;

namespace TagPrintMobile.Core
{
    public class QuickStartViewModel : BaseViewModel
    {
        public QuickStartViewModel()
        {
            ChangeTitle("QuickStart Guide");
        }
    }
}
