/*
 * Supplies device connections on Android: every call returns a new SocketConnection wrapping the
 * given device.
 */
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Droid.Services
{
	public class ConnectionProviderService :
		IConnectionProvider
	{
		#region Public Methods and Operators

		public IConnection GetConnection(IConnectable device)
		{
			return new SocketConnection(device);
		}
		#endregion
	}
}
