using Cirrious.MvvmCross.Plugins.Sqlite;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Core.Label
{
    /// <summary>
    /// A material row of labels.db. Family is a driver name, or "All" for every printer. Lengths
    /// are in thousandths of a millimetre: Width runs along the text (0 for a continuous tape,
    /// which has no fixed length) and Height across it. The paper sizes are in millimetres, its
    /// width across the print head.
    /// </summary>
    public class Label : IUniqueIdentifier
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Family { get; set; }
        public LabelMedia TTMedia { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public int Columns { get; set; }
        public double ColumnGap { get; set; }
        public double RowGap { get; set; }
        public double GapOffset { get; set; }
        public double MarginLeft { get; set; }
        public double MarginTop { get; set; }
        public double PaperWidth { get; set; }
        public double PaperHeight { get; set; }
    }
}
