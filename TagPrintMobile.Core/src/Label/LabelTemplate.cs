using TagPrintMobile.Core.Printing;

namespace TagPrintMobile.Core.Label
{
    /// <summary>
    /// A material's label and sheet, and the sizes a banner mode prints with, in thousandths of a
    /// millimetre. Banner widths and gaps are entered in inches.
    /// </summary>
    public class LabelTemplate
    {
        private double gapOffset;

        public LabelData LabelData { get; private set; }

        public LabelSheet SheetData { get; private set; }

        public static LabelTemplate FromLabel(Label label)
        {
            return new LabelTemplate
            {
                gapOffset = label.GapOffset,
                LabelData = new LabelData { Width = label.Width, Height = label.Height },
                SheetData = new LabelSheet
                {
                    Columns = label.Columns,
                    Rows = 1,
                    ColumnGap = label.ColumnGap,
                    RowGap = label.RowGap,
                    MarginLeft = label.MarginLeft,
                    MarginTop = label.MarginTop,
                    PaperWidth = label.PaperWidth,
                    PaperHeight = label.PaperHeight,
                    TTMedia = label.TTMedia
                }
            };
        }

        /// <summary>
        /// Die-cut labels keep their own length and continuous tape has none, so the render engine
        /// sizes the page to the text; the other modes print the entered distance less the gap,
        /// which MarginForMode adds back around the label.
        /// </summary>
        public double WidthForMode(ContinuousMode mode, float bannerWidth, float bannerGap)
        {
            switch (mode)
            {
                case ContinuousMode.DieCut:
                    return LabelData.Width;
                case ContinuousMode.Continuous:
                    return 0;
                default:
                    return (bannerWidth - bannerGap) * UomHelper.OneInch;
            }
        }

        public double HeightForMaterial(ContinuousMode mode)
        {
            return LabelData.Height;
        }

        public double MarginForMode(ContinuousMode mode, float bannerGap)
        {
            switch (mode)
            {
                case ContinuousMode.DieCut:
                case ContinuousMode.Continuous:
                    return 0;
                default:
                    return bannerGap * UomHelper.OneInch;
            }
        }

        public double GapForMode(ContinuousMode mode)
        {
            return mode == ContinuousMode.DieCut ? SheetData.RowGap : 0;
        }

        public double GapOffsetForMode(ContinuousMode mode)
        {
            return mode == ContinuousMode.DieCut ? gapOffset : 0;
        }
    }
}
