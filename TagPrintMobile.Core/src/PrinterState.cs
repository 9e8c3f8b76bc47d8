/*
 * Printer status values: offline, online or invalid.
 */
namespace TagPrintMobile.Core
{
    public enum PrinterState
    {
        Offline, Online, Invalid
    }
}
