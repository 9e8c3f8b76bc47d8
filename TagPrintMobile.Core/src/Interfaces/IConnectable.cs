/*
 * Network address of a device, host name and port, that connections are made to.
 */
namespace TagPrintMobile.Core.Interfaces
{
    public interface IConnectable
    {
        string HostName { get; }

        ushort Port { get; }
    }
}
