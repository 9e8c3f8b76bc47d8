/*
 * Wraps a stored printer's settings and one print driver behind IPrinter. Heat, speed, offsets and
 * the cutter flag come from the Printer model, while name, head width and DPI come from the
 * driver. Calls go in order BeginPrinting, then for each page BeginPage, the Draw methods and
 * EndPage, then EndPrinting. EndPage closes the page on the driver and then prints it with the
 * options kept from BeginPage or passed to EndPage.
 */
using TagPrintMobile.Core.Label;

namespace TagPrintMobile.Core.Printing
{
    public class TagPrintPrinter : IPrinter
    {
        private readonly IPrintDriver driver;
        private readonly Model.Printer printer;
        /// <summary>
        /// Options of the current page, kept between BeginPage and EndPage; calling EndPage() with
        /// no prior BeginPage passes null to the driver.
        /// </summary>
        private PrintOptions options;

        public TagPrintPrinter(Model.Printer printer, IPrintDriver driver)
        {
            this.printer = printer;
            this.driver = driver;
        }

        public bool Qualify()
        {
            return driver.Qualify();
        }

        public string DriverName
        {
            get 
            {
                return driver.Name;
            }
        }

        public double PrintHeadWidth {
            get 
            {
                return driver.PrintHeadWidth;
            }
        }

        public double DPI {
            get 
            {
                return driver.DPI;
            }
        }

        public double Heat 
        {
            get 
            {
                return printer.Heat;
            }
        }

        public double Speed 
        {
            get 
            {
                return printer.Speed;
            }
        }

        public double XOffset
        {
            get 
            {
                return printer.HorizontalOffset * UomHelper.OneInch;
            }
        }

        public double YOffset 
        {
            get 
            {
                return printer.VerticalOffset * UomHelper.OneInch;
            }
        }

        public bool CutEnabled
        {
            get 
            {
                return printer.CutterEnabled;
            }
        }

        public void BeginPrinting()
        {
            driver.Begin();
        }

        public void BeginPage(PrintOptions options, LabelTemplate template) 
        {
            this.options = options;
            // An empty image size, meaning both dimensions are zero or less as with
            // Size.CreateEmpty or a default Size, falls back to a size computed from the template.
            Size pageSize = options.ImageSize.IsEmpty() ? CalculatePageSize(template) : options.ImageSize;
            driver.BeginPage(pageSize, options.Rotate);
        }

        /// <summary>
        /// A single column uses the label size as is; otherwise the page spans all columns and the
        /// gaps between them at one label height. For example, 3 labels 30 wide with a gap of 2
        /// give 3*30 + 2*2 = 94. Margins and group gaps are not included.
        /// </summary>
        static Size CalculatePageSize(LabelTemplate template)
        {
            if (template.SheetData.Columns == 1)
            {
                return template.LabelData.LabelSize;
            }

            double width = template.LabelData.Width * template.SheetData.Columns;
            width += (template.SheetData.Columns - 1) * template.SheetData.ColumnGap;
            return new Size(width, template.LabelData.Height);
        }

        public void EndPage(PrintOptions options) {
            this.options = options;
            EndPage();
        }

        public void EndPage() {
            driver.EndPage();
            driver.Print(options);
        }

        public void EndPrinting()
        {
            driver.End();
        }

        public void DrawString(string text, Alignment alignment, string fontFamily, int fontSize, Point origin, Size bounds, bool invert, bool debug) {
            driver.DrawString(text, alignment, fontFamily, fontSize, origin, bounds, invert, debug);
        }

        public void DrawResourceImage(string printImageUrl)
        {
            driver.DrawResourceImage(printImageUrl);
        }
    }
}
