using System.Collections.Generic;

namespace UnifiedNetwork
{
	/// <summary>
	/// Spare messages for reuse. It makes a new one whenever none is spare (one read can hold more
	/// messages than the pool keeps) and keeps at most BufferPoolSize of those given back.
	/// </summary>
	public class MessagePool
	{
		private ConnectorOptions options;

		private Stack<Message> messages = new Stack<Message>();

		public MessagePool(ConnectorOptions options)
		{
			this.options = options;
		}

		/// <summary>
		/// The message comes back empty (reset).
		/// </summary>
		public Message GetMessage()
		{
			if (messages.Count == 0)
			{
				return new Message(options);
			}
			Message message = messages.Pop();
			message.Reset();
			return message;
		}

		public void PutMessage(Message message)
		{
			if (message != null && messages.Count < options.BufferPoolSize)
			{
				messages.Push(message);
			}
		}

		/// <summary>
		/// Drops the spare messages.
		/// </summary>
		public void Reset()
		{
			messages.Clear();
		}
	}
}
