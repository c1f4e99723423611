/*
 * Connection lifecycle; only CONNECTED lets TcpConnection's IsConnected, Ping and Send proceed.
 */
namespace UnifiedNetwork
{
	public enum ConnectionState
	{
		DISCONNECTED,
		CONNECTING,
		CONNECTED,
		DISCONNECTING
	}
}
