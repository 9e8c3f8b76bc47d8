/*
 * Horizontal text placement options passed to the DrawString methods.
 */
namespace TagPrintMobile.Core
{
    public enum Alignment
    {
        Left,
        Center,
        Right,
        Justified
    }
}
