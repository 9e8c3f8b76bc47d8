namespace TagPrintMobile.Core.Label
{
    /// <summary>
    /// How labels sit on the media: gaps and margins in thousandths of a millimetre, the paper
    /// size in millimetres.
    /// </summary>
    public class LabelSheet
    {
        public int Columns { get; set; }
        public int Rows { get; set; }
        public double ColumnGap { get; set; }
        public double RowGap { get; set; }
        public int ColumnGroups { get; set; }
        public int RowGroups { get; set; }
        public double ColumnGroupGap { get; set; }
        public double RowGroupGap { get; set; }
        public double MarginLeft { get; set; }
        public double MarginTop { get; set; }
        public double PaperWidth { get; set; }
        public double PaperHeight { get; set; }
        public LabelMedia TTMedia { get; set; }
    }
}
