namespace UnifiedNetwork
{
	/// <summary>
	/// TCP frames each message with a 2-byte length; WEBSOCKET carries one message per frame and has no
	/// connection here (UnifiedNetworkFactory gives none, so Connector.Initialize returns false).
	/// </summary>
	public enum ConnectionProtocol
	{
		TCP,
		WEBSOCKET
	}
}
