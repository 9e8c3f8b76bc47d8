/*
 * Octal sequence: values are printed in base 8 and left-padded with zeros to the start string's
 * length, and the start may carry a leading minus.
 */
using System;

namespace TagPrintMobile.Core.Sequence
{
    public class Base8Sequence : SequenceBase
    {
        public Base8Sequence(SequenceParameters parameters) : base(parameters)
        {
        }

        protected override string MakeValue(long value, int minLength)
        {
            // For example, 8 with minLength 3 gives "10", padded to "010"; negative values print
            // as two's complement digits.
            string number = Convert.ToString(value, 8);
            string zeros = string.Empty;
            if (number.Length < minLength)
            {
                zeros = new string('0', minLength - number.Length);
            }
            return string.Format("{0}{1}", zeros, number);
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
            NumericValue = Convert.ToInt64(value, 8) * sign;
        }
    }
}
