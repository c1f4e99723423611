/*
 * Frames outgoing messages and splits incoming bytes into messages, drawing them from separate
 * send and receive pools. For TCP, a message cut off at the end of a chunk is kept in
 * waitingMessage and is filled first by the next chunk. For other protocols each chunk becomes one
 * message. The returned list is reused and cleared on every call, so callers must finish with it
 * before the next call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnifiedNetwork
{
	public class MessagePacker
	{
		private ConnectorOptions options;

		private MessagePool sendPool;

		private MessagePool receivePool;

		private Message waitingMessage;

		private List<Message> receivedMessages;

		public MessagePacker(ConnectorOptions options)
		{
			this.options = options;
			sendPool = new MessagePool(options);
			receivePool = new MessagePool(options);
			waitingMessage = null;
			receivedMessages = new List<Message>();
		}

		public virtual void Reset()
		{
			sendPool.Reset();
			receivePool.Reset();
			waitingMessage = null;
			receivedMessages.Clear();
		}

		public void ReleaseSendMessage(Message message)
		{
			sendPool.PutMessage(message);
		}

		public void ReleaseReceiveMessage(Message message)
		{
			receivePool.PutMessage(message);
		}

		public Message BeginCreateMessageToSend(byte opCode)
		{
			Message message = sendPool.GetMessage();
			message.WriteOpCode(opCode);
			return message;
		}

		public void EndCreateMessageToSend(Message message)
		{
			message.AddLengthPrefixHeader();
		}

		public List<Message> CreateMessageToReceive(byte[] receivedData, int bytesNeedRead)
		{
			receivedMessages.Clear();
			// Any exception ends parsing, and the messages completed so far are still returned.
			try
			{
				if (options.ConnectionProtocol == ConnectionProtocol.TCP)
				{
					int offset = 0;
					int bytesFilled = 0;
					Message message = null;
					if (waitingMessage != null && waitingMessage.IsIncomplete() == true)
					{
						message = waitingMessage;
					}
					else
					{
						message = receivePool.GetMessage();
					}
					do
					{
						// TryFillBuffer returns the bytes it consumed. For example, a chunk
						// holding two whole messages and the start of a third yields two completed
						// messages, and the third is kept as waitingMessage.
						bytesFilled = message.TryFillBuffer(receivedData, offset, bytesNeedRead);
						offset += bytesFilled;
						bytesNeedRead -= bytesFilled;
						if (message.state == MessageState.COMPLETED)
						{
							receivedMessages.Add(message);
						}

						if (bytesNeedRead > 0)
						{
							message = receivePool.GetMessage();
						}
						else
						{
							if (message.IsIncomplete() == true)
							{
								waitingMessage = message;
							}
							else
							{
								waitingMessage = null;
							}
							break;
						}
					}while (true);
				}
				else
				{
					Message message = receivePool.GetMessage();
					message.TryFillBuffer(receivedData, bytesNeedRead);
					receivedMessages.Add(message);
				}
			}
			catch (Exception)
			{
			}
			return receivedMessages;
		}
	}
}
