/*
 * Named paper sizes, plus a user-defined size and a printer-selected size.
 */
namespace TagPrintMobile.Core.Label
{
    public enum LabelPaperSizes
    {
        UserDefined, Letter, Legal, A3, A4, A5, Statement,
        Executive, FanFoldUS, FanFoldGerman,
        FanFoldLegalGerman, PrinterSelected
    }
}
