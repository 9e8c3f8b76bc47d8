/*
 * Label stock and panel layout modes, from die-cut and continuous stock through several panel
 * types to user-entered.
 */
namespace TagPrintMobile.Core.Printing
{
    public enum ContinuousMode
    {
        DieCut, Continuous, RapidNet,
        RapidNetModularPanel,
        RapidNetCassette,
        UniversalPatchPanel,
        AngledPatchPanel,
        UserEntered
    }
}
