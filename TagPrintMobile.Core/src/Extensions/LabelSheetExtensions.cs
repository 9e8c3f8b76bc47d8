using TagPrintMobile.Core.Label;

namespace TagPrintMobile.Core.Extensions
{
    public static class LabelSheetExtensions
    {
        /// <summary>
        /// The paper size in thousandths of a millimetre; a continuous tape has no height.
        /// </summary>
        public static Size GetPaperSizeMetrics(this LabelSheet sheet)
        {
            return new Size(sheet.PaperWidth * 1000.0, sheet.PaperHeight * 1000.0);
        }
    }
}
