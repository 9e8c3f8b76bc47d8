/*
 * Decimal sequence: values print zero-padded to the start string's digit count, and the start may
 * begin with a minus sign.
 */
namespace TagPrintMobile.Core.Sequence
{
    public class Base10Sequence : SequenceBase
    {
        public Base10Sequence(SequenceParameters parameters) : base(parameters)
        {
        }

        protected override string MakeValue(long value, int minLength)
        {
            // For example, 7 with minLength 3 gives "007", and -7 gives "-007".
            string format = "D" + minLength;
            return value.ToString(format);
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
            NumericValue = long.Parse(value) * sign;
        }
    }
}
