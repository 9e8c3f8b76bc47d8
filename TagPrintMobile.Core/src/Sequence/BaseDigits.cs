using System;

namespace TagPrintMobile.Core.Sequence
{
    /// <summary>
    /// A number in the base of its digit string, the first digit standing for zero.
    /// </summary>
    public abstract class BaseDigits
    {
        private readonly string digits;

        protected BaseDigits(string digits, long value)
        {
            this.digits = digits;
            NumericValue = value;
        }

        /// <summary>
        /// Letters may be typed in either case; any other character outside the digits throws.
        /// </summary>
        protected BaseDigits(string digits, string value)
        {
            this.digits = digits;
            foreach (char c in value.ToUpperInvariant())
            {
                int digit = digits.IndexOf(c);
                if (digit < 0)
                {
                    throw new FormatException(string.Format("'{0}' is not a digit of this base", c));
                }
                NumericValue = NumericValue * digits.Length + digit;
            }
        }

        public long NumericValue { get; private set; }

        /// <summary>
        /// Pads with the zero digit to minLength; a negative value keeps its sign ahead.
        /// </summary>
        public string ToString(int minLength)
        {
            long rest = Math.Abs(NumericValue);
            string result = string.Empty;
            do
            {
                result = digits[(int)(rest % digits.Length)] + result;
                rest /= digits.Length;
            }
            while (rest > 0);
            result = result.PadLeft(minLength, digits[0]);
            return NumericValue < 0 ? "-" + result : result;
        }

        public override string ToString()
        {
            return ToString(1);
        }
    }
}
