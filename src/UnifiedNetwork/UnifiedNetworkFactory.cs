namespace UnifiedNetwork
{
	public static class UnifiedNetworkFactory
	{
		/// <summary>
		/// Null for a protocol with no connection class, so Connector.Initialize returns false.
		/// </summary>
		public static AbstractConnection CreateConnection(ConnectorOptions options)
		{
			switch (options.ConnectionProtocol)
			{
				case ConnectionProtocol.TCP:
					return new TcpConnection(options);
				default:
					return null;
			}
		}
	}
}
