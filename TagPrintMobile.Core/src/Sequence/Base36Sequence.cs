/*
 * Sequence whose numbers are formatted and parsed by the Base36 type, with a leading minus on the
 * start string handled here as a separate sign that is reapplied after parsing.
 */
namespace TagPrintMobile.Core.Sequence
{
    public class Base36Sequence : SequenceBase
    {
        public Base36Sequence(SequenceParameters parameters) : base(parameters)
        {
        }

        protected override string MakeValue(long value, int minLength)
        {
            var number = new Base36(value);
            return number.ToString(minLength);
        }

        protected override void Reset(string initialValue)
        {
            var sign = 1;
            var value = initialValue;
            if (value[0] == '-')
            {
                sign = -1;
                value = value.Substring(1);
            }
            NumericValue = new Base36(value).NumericValue * sign;
        }
    }
}
