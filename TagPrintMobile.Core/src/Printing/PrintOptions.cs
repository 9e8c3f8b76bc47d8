/*
 * Settings for one printed page, passed from the print flow to the printer and its driver: copy
 * count, cut and rotate flags, sizes, media, sheet data, gaps, offsets, heat and speed. These are
 * plain properties with no checks.
 */
using TagPrintMobile.Core.Label;

namespace TagPrintMobile.Core.Printing
{
    public class PrintOptions 
    {
        public PrintOptions() 
        {
        }

        public bool IsLast {
            get;
            set;
        }

        public int Count {
            get;
            set;
        }

        public bool Cut {
            get;
            set;
        }

        public bool Rotate {
            get;
            set;
        }

        public double Margin {
            get;
            set;
        }

        /// <summary>
        /// TagPrintPrinter.BeginPage uses this size unless it is empty, in which case it derives
        /// the page size from the label template.
        /// </summary>
        public Size ImageSize {
            get;
            set;
        }

        public Size PageSize {
            get;
            set;
        }

        public LabelMedia LabelMedia {
            get;
            set;
        }

        public LabelSheet SheetData {
            get;
            set;
        }

        public double Gap {
            get;
            set;
        }

        public double GapOffset {
            get;
            set;
        }

        public double XOffset {
            get;
            set;
        }

        public double YOffset {
            get;
            set;
        }

        public double Heat {
            get;
            set;
        }

        public double Speed {
            get;
            set;
        }
    }
}
