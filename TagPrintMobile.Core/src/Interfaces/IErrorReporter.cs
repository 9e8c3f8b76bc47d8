/*
 * Shows a message; view models also send status text, not only errors, through it.
 */
namespace TagPrintMobile.Core.Interfaces
{
    public interface IErrorReporter
    {
        void ReportError(string error);
    }
}
