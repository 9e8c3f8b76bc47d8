/*
 * Input for a sequence: prefix and suffix text, start string in the sequence's base, step size,
 * repeat count and direction.
 */
namespace TagPrintMobile.Core.Sequence
{
    public sealed class SequenceParameters
    {
        public SequenceParameters()
        {
        }

        public string Prefix { get; set; }

        public string Suffix { get; set; }

        public string Start { get; set; }

        public int Increment { get; set; }

        public int Repeat { get; set; }

        public bool IsReverseOrder { get; set; }
    }
}
