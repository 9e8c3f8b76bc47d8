/*
 * Creates an IConnection for a device; the printer view models pass a Printer.
 */
namespace TagPrintMobile.Core.Interfaces
{
    public interface IConnectionProvider
    {
        IConnection GetConnection(IConnectable device);
    }
}
