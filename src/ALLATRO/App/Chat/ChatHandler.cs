/*
 * Routes all chat packets sent on one opcode. BaseChatInbound reads the leading sub-op byte and
 * calls back into ChatHandler.OnChatDeserialize, which fills the inbound object kept for that
 * sub-op. OnChatActions then looks up that same object and hands it to the matching public Action.
 * The inbound objects are created once and reused for every message. SendMessage rejects long
 * content and adds the recipient id only for private chat.
 */
using System;
using System.Collections.Generic;
using ALLATRO.App.Chat;
using UnifiedNetwork;

namespace ALLATRO.App.Chat
{
	/// <summary>
	/// Receives everything on the chat opcode. Its Deserialize consumes only the sub-op byte and
	/// leaves the rest of the buffer for the handler's inbound objects.
	/// </summary>
	public class BaseChatInbound : Inbound
	{
		private ChatHandler handler;
		
		public BaseChatInbound(ChatHandler handler)
		{
			this.handler = handler;
		}

		public byte subOpCode { get; set; }

		public void Deserialize(ByteBuf buffer)
		{
			subOpCode = buffer.GetByte();
			handler.OnChatDeserialize(subOpCode, buffer);
		}
	}

	public class ChatHandler : AbstractHandler
	{
		private const byte OP_CODE_CHAT = 255;

		public Action<NewMessageInbound> onNewMessage;
		public Action<SendMessageResultInbound>	onSendMessageResult;
	
		/// <summary>
		/// One object per sub-op, shared across messages. Each Deserialize overwrites its fields,
		/// and OnChatActions passes that object on.
		/// </summary>
		private Dictionary<byte, Inbound> inbounds;
		
		public ChatHandler(Connector connector) : base(connector) 
		{
			inbounds = new Dictionary<byte, Inbound>();
			inbounds.Add(ChatSubOpCode.MESSAGE_TO_CLIENT, new NewMessageInbound());
			inbounds.Add(ChatSubOpCode.MESSAGE_FROM_CLIENT, new SendMessageResultInbound());

			RegisterAllReceiver();
		}

		public void RegisterAllReceiver()
		{
			RegisterReceiver(OP_CODE_CHAT, new BaseChatInbound(this), OnChatActions);
		}

		public void OnChatDeserialize(byte subOpCode, ByteBuf buffer)
		{
			Inbound inbound;
			// An unknown sub-op leaves the rest of the buffer unread and fills nothing.
			if (inbounds.TryGetValue(subOpCode, out inbound)) 
			{
				inbound.Deserialize(buffer);
			}
		}

          /**
         * Send message
         * @param type ChatType enum value in single byte
         * @param subId friend playerId, otherwise pass 0 if it's not a private message
         * */
		public bool SendMessage(ChatType type, long subId, string content)
		{
			// Length counts UTF-16 characters, not encoded bytes. A 256-character string returns
			// false without sending anything.
			if (content.Length > 255) 
			{
				return false;
			}

			// Private messages add subId between the type byte and the content.
			if (type == ChatType.PRIVATE) 
			{
				connector.Send(OP_CODE_CHAT, ChatSubOpCode.MESSAGE_FROM_CLIENT, (byte)type, subId, content);
			} 
			else 
			{
				connector.Send(OP_CODE_CHAT, ChatSubOpCode.MESSAGE_FROM_CLIENT, (byte)type, content);
			}
			return true;
		}

		private void OnChatActions(Inbound inbound)
		{
			// The cast holds because RegisterAllReceiver pairs this callback with a
			// BaseChatInbound. subOpCode is the value its Deserialize stored.
			BaseChatInbound baseInbound = (BaseChatInbound)inbound;
			Inbound deserialized;
			if (inbounds.TryGetValue(baseInbound.subOpCode, out deserialized))
			{
				switch (baseInbound.subOpCode) 
				{
					// MESSAGE_TO_CLIENT carries an incoming message. MESSAGE_FROM_CLIENT carries
					// the server's result for a SendMessage call, which uses the same sub-op.
					case ChatSubOpCode.MESSAGE_TO_CLIENT: onNewMessage((NewMessageInbound)deserialized); break;
                    case ChatSubOpCode.MESSAGE_FROM_CLIENT: onSendMessageResult((SendMessageResultInbound)deserialized); break;
				}
			}
                
       }
    }
}
