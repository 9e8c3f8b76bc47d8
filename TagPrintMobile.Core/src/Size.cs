/*
 * Width and height that are checked to be non-negative in the constructor and setters, plus an
 * empty marker that TagPrintPrinter.BeginPage reads as no size given.
 */
using System;

namespace TagPrintMobile.Core
{
    public struct Size 
    {
        private double width;
        private double height;

        public Size (double width, double height)
        {
            if (width < 0.0 || height < 0.0)
            {
                throw new ArgumentException("Value cannot be negative");
            }
            this.width = width;
            this.height = height;
        }

        public double Width {
            get {
                return width;
            }
            set {
                if (value < 0.0)
                {
                    throw new ArgumentException("Value cannot be negative");
                }
                width = value;
            }
        }

        public double Height {
            get {
                return height;
            }
            set {
                if (value < 0.0)
                {
                    throw new ArgumentException("Value cannot be negative");
                }
                height = value;
            }
        }

        /// <summary>
        /// Writes the fields directly to bypass the negative check, giving negative infinity in
        /// both dimensions.
        /// </summary>
        public static Size CreateEmpty()
        {
            Size result = new Size();
            result.width = Double.NegativeInfinity;
            result.height = Double.NegativeInfinity;
            return result;
        }

        /// <summary>
        /// Both must be zero or less, so a default Size counts as empty but 0 by 5 does not.
        /// </summary>
        public bool IsEmpty()
        {
            return width <= 0.0 && height <= 0.0;
        }
    }
}
