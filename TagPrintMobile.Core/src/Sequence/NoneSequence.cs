/*
 * Sequence that adds nothing to a label: Value is empty, which drops prefix and suffix too, and
 * Reset ignores the start string, so it may be null or empty.
 */
namespace TagPrintMobile.Core.Sequence
{
    public class NoneSequence : SequenceBase
    {
        public NoneSequence(SequenceParameters parameters)
            : base(parameters)
        {
        }

        public override string Value
        {
            get
            {
                return string.Empty;
            }
        }

        protected override string MakeValue(long value, int minLength)
        {
            return string.Empty;
        }

        protected override void Reset(string initialValue)
        {
        }
    }
}
