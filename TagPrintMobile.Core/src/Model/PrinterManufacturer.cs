/*
 * Output target kinds: two printer makes, or writing to a file.
 */
namespace TagPrintMobile.Core.Model
{
    public enum PrinterManufacturer
    {
        CAB, TSC, File
    }
}
