namespace TagPrintMobile.Core.Sequence
{
    /// <summary>
    /// A number written with the digits A to Z, A standing for zero: 0 is A, 25 is Z, 26 is BA.
    /// </summary>
    public class Base26 : BaseDigits
    {
        public Base26(long value) : base("ABCDEFGHIJKLMNOPQRSTUVWXYZ", value)
        {
        }

        public Base26(string value) : base("ABCDEFGHIJKLMNOPQRSTUVWXYZ", value)
        {
        }
    }
}
