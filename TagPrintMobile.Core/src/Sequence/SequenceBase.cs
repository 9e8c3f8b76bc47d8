/*
 * Shared counter behind label numbering. It holds the current number, steps it up or down by
 * Increment on Next, and prints it through the subclass's MakeValue with prefix and suffix. The
 * constructor derives a minimum digit count from the start string and calls Reset, which
 * subclasses implement to parse that string.
 */
namespace TagPrintMobile.Core.Sequence
{
    public abstract class SequenceBase
    {
        private readonly string prefix;
        private readonly string suffix;
        private readonly string initialValue;
        private readonly int minLength = 1;
        private readonly int increment;
        private readonly bool reverse;
        private readonly int repeat;
        private int repeatCount;
        protected long NumericValue;

        protected SequenceBase(SequenceParameters parameters)
        {
            prefix = parameters.Prefix;
            suffix = parameters.Suffix;
            initialValue = parameters.Start;
            increment = parameters.Increment;
            repeat = parameters.Repeat;
            reverse = parameters.IsReverseOrder;
            // Width comes from the start string without its sign, for example "-007" gives 3; a
            // null or empty start keeps 1.
            if (!string.IsNullOrEmpty(initialValue))
            {
                minLength = initialValue.Length;
                if (initialValue.StartsWith("-"))
                {
                    minLength--;
                }
            }
            // This runs before any subclass constructor body, so overrides can rely only on base
            // state.
            Reset(initialValue);
        }

        protected abstract string MakeValue(long value, int minLength);

        protected abstract void Reset(string initialValue);

        public virtual string Value
        {
            get
            {
                return string.Format("{0}{1}{2}", prefix, MakeValue(NumericValue, minLength), suffix);
            }
        }

        /// <summary>
        /// The formatted number alone, without prefix and suffix.
        /// </summary>
        public string CurrentValue
        {
            get
            {
                return MakeValue(NumericValue, minLength);
            }
        }

        public void Reset()
        {
            repeatCount = 0;
            Reset(initialValue);
        }

        /// <summary>
        /// Only every Repeat-th call moves the number, for example Repeat 3 keeps a value for three
        /// labels; Repeat 0 or 1 moves it on each call.
        /// </summary>
        public void Next()
        {
            repeatCount++;
            if (repeatCount >= repeat)
            {
                repeatCount = 0;
                if (!reverse)
                {
                    NumericValue += increment;
                }
                else
                {
                    NumericValue -= increment;
                }
            }
        }
    }
}
