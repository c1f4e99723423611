namespace UnifiedNetwork
{
	public class ConnectorOptions
	{
		public string Address { get; private set; }

		public int Port { get; private set; }

		public ConnectionProtocol ConnectionProtocol { get; private set; }

		/// <summary>
		/// How many spare messages each pool keeps.
		/// </summary>
		public int BufferPoolSize { get; set; }

		/// <summary>
		/// Path after host and port of a WebSocket url.
		/// </summary>
		public string WebSocketUrlPostfix { get; set; }

		/// <summary>
		/// Capacity of a message buffer: the 2-byte header plus the largest body its signed 16-bit
		/// length can give.
		/// </summary>
		public int MaxMessageSize { get; set; }

		/// <summary>
		/// How many pings the average latency covers.
		/// </summary>
		public int NumberPingSamples { get; set; }

		public ConnectorOptions(string address, int port, ConnectionProtocol protocol)
		{
			Address = address;
			Port = port;
			ConnectionProtocol = protocol;
			BufferPoolSize = 10;
			WebSocketUrlPostfix = string.Empty;
			MaxMessageSize = 2 + short.MaxValue;
			NumberPingSamples = 10;
		}
	}
}
