namespace TagPrintMobile.Core.Sequence
{
    /// <summary>
    /// A number written with the digits 0 to 9, then A to Z: 35 is Z, 36 is 10.
    /// </summary>
    public class Base36 : BaseDigits
    {
        public Base36(long value) : base("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ", value)
        {
        }

        public Base36(string value) : base("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ", value)
        {
        }
    }
}
