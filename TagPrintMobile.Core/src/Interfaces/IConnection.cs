/*
 * A connection to a device: reachability and qualification checks, open, sending text or bytes,
 * and close.
 */
namespace TagPrintMobile.Core.Interfaces
{
    public interface IConnection
    {
        bool Reachable { get; }

        bool Qualify();

        bool Open();

        void Send(string data);

        void Send(byte[] data);

        void Close();
    }
}
