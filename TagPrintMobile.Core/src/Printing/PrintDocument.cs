/*
 * Computes page size and label positions on a sheet from a label template. The page size comes
 * from the sheet's paper metrics, while each label's left and top edge come from its column or row
 * index, the label size, the gaps between labels, extra gaps between groups and the sheet margins.
 */
using TagPrintMobile.Core.Extensions;
using TagPrintMobile.Core.Label;
using TagPrintMobile.Core.Model;

namespace TagPrintMobile.Core.Printing
{
    public class PrintDocument
    {
        private readonly LabelTemplate labelTemplate;

        public PrintDocument(LabelTemplate labelTemplate)
        {
            this.labelTemplate = labelTemplate;
        }

        protected Size BuildPageSize(LabelSheet sheet) 
        {
            return sheet.GetPaperSizeMetrics();
        }

        /// <summary>
        /// Columns are split into ColumnGroups groups of ceiling(Columns / ColumnGroups) each; for
        /// example 5 columns in 2 groups gives 3 per group, and column 4 sits at (Width +
        /// ColumnGap) * 4 plus one crossed group's extra gap plus MarginLeft. Group gaps apply only
        /// when a group holds more than one column.
        /// </summary>
        protected double GetLeft(int column) 
        {
            int columnsPerGroup = 0;
            if (labelTemplate.SheetData.ColumnGroups > 1) 
            {
                columnsPerGroup = labelTemplate.SheetData.Columns / labelTemplate.SheetData.ColumnGroups;
                if ((columnsPerGroup * labelTemplate.SheetData.ColumnGroups) < labelTemplate.SheetData.Columns) 
                {
                    columnsPerGroup++;
                }
            }
            double left = (labelTemplate.LabelData.Width + labelTemplate.SheetData.ColumnGap) * column;
            if ((labelTemplate.SheetData.ColumnGroups > 1) && (columnsPerGroup > 1)) 
            {
                int groupsCrossed = column / columnsPerGroup;
                if (groupsCrossed > 0) 
                {
                    // The ordinary column gap is already counted in left, so only the difference
                    // to the group gap is added per crossed group.
                    left += groupsCrossed * (labelTemplate.SheetData.ColumnGroupGap - labelTemplate.SheetData.ColumnGap);
                }
            }
            return left + labelTemplate.SheetData.MarginLeft;
        }

        /// <summary>
        /// Same rule as GetLeft for rows, using Height, RowGap, RowGroups, RowGroupGap and
        /// MarginTop.
        /// </summary>
        protected double GetTop(int row) 
        {
            int rowsPerGroup = 0;
            if (labelTemplate.SheetData.RowGroups > 1) 
            {
                rowsPerGroup = labelTemplate.SheetData.Rows / labelTemplate.SheetData.RowGroups;
                if ((rowsPerGroup * labelTemplate.SheetData.RowGroups) < labelTemplate.SheetData.Rows) 
                {
                    rowsPerGroup++;
                }
            }
            double top = (labelTemplate.LabelData.Height + labelTemplate.SheetData.RowGap) * row;
            if ((labelTemplate.SheetData.RowGroups > 1) && (rowsPerGroup > 1)) 
            {
                int groupsCrossed = row / rowsPerGroup;
                if (groupsCrossed > 0) 
                {
                    top += groupsCrossed * (labelTemplate.SheetData.RowGroupGap - labelTemplate.SheetData.RowGap);
                }
            }
            return top + labelTemplate.SheetData.MarginTop;
        }
    }
}
