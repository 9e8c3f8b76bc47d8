/*
 * Hexadecimal sequence: values print in upper case and are left-padded with zeros, and the start
 * string is read as hex with an optional leading minus.
 */
using System;

namespace TagPrintMobile.Core.Sequence
{
    public class Base16Sequence : SequenceBase
    {
        public Base16Sequence(SequenceParameters parameters) : base(parameters)
        {
        }

        protected override string MakeValue(long value, int minLength)
        {
            // Pads only as needed, for example 255 with minLength 4 gives "ff", then "00FF". A
            // negative value comes out as its 16-digit two's complement form.
            string number = Convert.ToString(value, 16);
            string zeros = string.Empty;
            if (number.Length < minLength)
            {
                zeros = new string('0', minLength - number.Length);
            }
            string result = String.Format("{0}{1}", zeros, number);
            return result.ToUpper();
        }

        protected override void Reset(string initialValue)
        {
            int sign = 1;
            string value = initialValue;
            if (value[0] == '-')
            {
                sign = -1;
                value = value.Substring(1);
            }
            NumericValue = Convert.ToInt64(value, 16) * sign;
        }
    }
}
