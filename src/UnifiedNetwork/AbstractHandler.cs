/*
 * Base for protocol handlers: keeps the shared Connector and lets subclasses bind an opcode to an
 * inbound object and a callback.
 */
using UnityEngine;

namespace UnifiedNetwork
{
	public abstract class AbstractHandler
	{
		protected Connector connector { get; private set; }

		public AbstractHandler(Connector connector)
		{
			this.connector = connector;
		}

		protected void RegisterReceiver(byte opCode, Inbound inboundMessage, OnMessageReceived onMessageReceived)
		{
			connector.RegisterReceiver(opCode, inboundMessage, onMessageReceived);
		}
	}
}
