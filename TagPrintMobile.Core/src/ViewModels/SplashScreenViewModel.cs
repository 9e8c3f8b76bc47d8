/*
 * Adds nothing to BaseViewModel; only its localized title applies.
 */
namespace TagPrintMobile.Core.ViewModels
{
    public class SplashScreenViewModel
        : BaseViewModel
    {
    }
}
