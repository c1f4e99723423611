/*
 * Owns one connection and turns it into opcode-addressed messages. Outgoing data goes from Send
 * through MessagePacker, which takes a pooled message, writes the opcode first and adds a length
 * prefix last, and then to the connection. Incoming bytes go from OnDataReceived to MessagePacker,
 * which splits them into messages; the Inbound registered for each opcode deserializes its
 * message, and the Dispatcher queues the registered callback. Connection events are queued the
 * same way instead of being invoked from the connection's callbacks. Initialize must succeed
 * before sending, pinging or reading latency, and handlers register through RegisterReceiver.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnifiedNetwork
{
	public class Connector : IDisposable
	{
		private const byte PING_OPCODE = 1;

		private ConnectorOptions options;

		private AbstractConnection connection;

		private MessagePacker messagePacker;

		private PingHistoryManager pingHistoryManager;

		private Inbound[] inboundList;

		private OnMessageReceived[] onReceivedList;

		private Dispatcher dispatcher;

		public ConnectionEvent OnConnected;

		public ConnectionEvent OnConnecting;

		public ConnectionEvent OnDisconnected;

		public ConnectionEvent OnDisconnecting;

		public Connector()
		{
			// There is one slot per possible opcode byte, so any opcode indexes safely;
			// unregistered slots stay null.
			inboundList = new Inbound[256];
			onReceivedList = new OnMessageReceived[256];
			dispatcher = new Dispatcher();
			DispatcherUpdate.Instance.Register(dispatcher);
		}

		public bool Initialize(ConnectorOptions options)
		{
			this.options = options;
			// The packer and ping tracker are created even when the connection fails below, but
			// the connection callbacks are wired only on success.
			connection = UnifiedNetworkFactory.CreateConnection(options);
			messagePacker = new MessagePacker(options);
			pingHistoryManager = new PingHistoryManager(options);
			if (connection != null)
			{
				if (connection.Initialize() == true)
				{
					connection.OnConnected = OnConnectionConnected;
					connection.OnConnecting = OnConnectionConnecting;
					connection.OnDisconnected = OnConnectionDisconnected;
					connection.OnDisconnecting = OnConnectionDisconnecting;
					connection.OnDataReceived = OnDataReceived;
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Connect with server async to connect
		/// </summary>
		public void Connect(bool forceReconnect = false)
		{
			if (connection != null)
			{
				connection.Connect(forceReconnect);
			}
		}

		/// <summary>
		/// Disconnect to server
		/// </summary>
		public void Disconnect()
		{
			if (IsConnected() == true)
			{
				connection.Disconnect();
			}

			// The packer is reset even when not connected, which drops any partially received
			// message.
			if (messagePacker != null)
			{
				messagePacker.Reset();
			}
		}

		/// <summary>
		/// Check connection is connected or not
		/// </summary>
		/// <returns>if connected, return true, else return false</returns>
		public bool IsConnected()
		{
			if (connection != null)
			{
				return connection.IsConnected();
			}
			else
			{
				return false;
			}
		}

		public bool Ping()
		{
			if (connection != null)
			{
				// A negative id means no ping id is available, so no ping is sent; the ping is
				// recorded only after the connection accepts it.
				int pingId = pingHistoryManager.GetNewPingId();
				if (pingId >= 0)
				{
					if (connection.Ping((byte)pingId) == true)
					{
						pingHistoryManager.RecordPing((byte)pingId);
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		public void Send(byte opCode)
		{
			if (IsConnected() == true)
			{
				Message message = messagePacker.BeginCreateMessageToSend(opCode);
				Send(message);
			}
		}

		public void Send(byte opCode, Outbound outbound)
		{
			if (IsConnected() == true)
			{
				if (outbound != null)
				{
					Message message = messagePacker.BeginCreateMessageToSend(opCode);
					try
					{
						outbound.Serialize(message.buffer);
					}
					catch (Exception e)
					{
						// When serialization fails, the half-built message goes back to the pool
						// and nothing is sent.
						UnifiedLogger.Log(LoggerMode.ERROR, "Outbound " + opCode + " not sent: " + e.Message);
						messagePacker.ReleaseSendMessage(message);
						return;
					}
					Send(message);
				}
			}
		}

		/// <summary>
		/// Each parameter is appended with PutObject in argument order, so the argument order is
		/// the wire order.
		/// </summary>
		public void Send(byte opCode, params object[] paramList)
		{
			if (IsConnected() == true)
			{
				Message message = messagePacker.BeginCreateMessageToSend(opCode);
				for (int i = 0; i < paramList.Length; i++)
				{
					message.buffer.PutObject(paramList[i]);
				}
				Send(message);
			}
		}

		private void Send(Message message)
		{
			// The length header is added only now, after the payload is written. The message
			// returns to the pool right after sending, so callers must not keep it.
			messagePacker.EndCreateMessageToSend(message);
			connection.Send(message.buffer.Data, message.buffer.writePos);
			messagePacker.ReleaseSendMessage(message);
		}

		private void OnDataReceived(byte[] data, int bytesNeedRead)
		{
			List<Message> receivedMessages = messagePacker.CreateMessageToReceive(data, bytesNeedRead);
			for (int i = 0; i < receivedMessages.Count; i++)
			{
				if (receivedMessages[i].opCode != PING_OPCODE)
				{
					// Each opcode has one shared Inbound object, so after this call it holds the
					// fields of the most recently read message.
					Inbound receivedMessage = inboundList[receivedMessages[i].opCode];
					if (receivedMessage != null)
					{
						try
						{
							receivedMessage.Deserialize(receivedMessages[i].buffer);
						}
						catch (Exception e)
						{
							// A message that fails to deserialize is released and skipped, so its
							// callback is never queued.
							UnifiedLogger.Log(LoggerMode.ERROR, "Inbound " + receivedMessages[i].opCode + " not read: " + e.Message);
							messagePacker.ReleaseReceiveMessage(receivedMessages[i]);
							continue;
						}
					}
					// When no Inbound is registered, the callback is still queued, with a null
					// inbound.
					dispatcher.AddMessageReceivedEvent(onReceivedList[receivedMessages[i].opCode], receivedMessage);
				}
				else
				{
					// Opcode 1 is handled here as a ping reply and never reaches a registered
					// receiver.
					pingHistoryManager.RecordPong(receivedMessages[i]);
				}
				messagePacker.ReleaseReceiveMessage(receivedMessages[i]);
			}
		}

		private void OnConnectionConnected()
		{
			dispatcher.AddConnectionEvent(OnConnected);
		}

		private void OnConnectionConnecting()
		{
			dispatcher.AddConnectionEvent(OnConnecting);
		}

		private void OnConnectionDisconnected()
		{
			dispatcher.AddDisconnectionEvent(OnDisconnected);
		}

		private void OnConnectionDisconnecting()
		{
			dispatcher.AddDisconnectionEvent(OnDisconnecting);
		}

		public void RegisterReceiver(byte opCode, Inbound inbound, OnMessageReceived onReceived)
		{
			// Registering an opcode again replaces its earlier inbound and callback.
			inboundList[opCode] = inbound;
			onReceivedList[opCode] = onReceived;
		}

		public ConnectorOptions GetConnectorOptions()
		{
			return options;
		}

		public string GetAddress()
		{
			if (options != null)
			{
				return options.Address;
			}
			else
			{
				return string.Empty;
			}
		}

		public ConnectionState GetConnectionState()
		{
			if (connection != null)
			{
				return connection.state;
			}
			else
			{
				return ConnectionState.DISCONNECTED;
			}
		}

		/// <summary>
		/// The latency getters and ResetPing need Initialize to have run, since the ping tracker is
		/// created there.
		/// </summary>
		public double GetLatestLatency()
		{
			return pingHistoryManager.latestLatency;
		}

		public double GetAverageLatency()
		{
			return pingHistoryManager.averageLatency;
		}

		public void ResetPing()
		{
			pingHistoryManager.Reset();
		}

		public void Dispose()
		{
			if (IsConnected() == true)
			{
				Disconnect();
			}
		}
	}
}
