/*
 * Gives callers one send method per chat channel and turns ChatHandler's inbound objects into
 * plain callbacks. RegisterListener supplies the two callbacks that message arrivals and send
 * failures are forwarded to.
 */
using ALLATRO.App.Chat;
using UnifiedNetwork;
using System;

namespace ALLATRO.App.Chat
{
	public class ChatManager
	{
		ChatHandler chatHandler;
		Action<long> onSendMessageFail;
		Action<byte, string, long, string> onNewMessage;

		public ChatManager(Connector connector)
		{
			chatHandler = new ChatHandler(connector);
			chatHandler.onNewMessage = OnNewMessage;
			chatHandler.onSendMessageResult = OnSendMessageResult;
		}

		public void RegisterListener(Action<long> onSendMessageFail, Action<byte, string, long, string> onNewMessage)
		{
			this.onSendMessageFail = onSendMessageFail;
			this.onNewMessage = onNewMessage;
		}

		public void ChatWorld(string content)
		{
			chatHandler.SendMessage(ChatType.WORLD, 0, content);
		}

		public void ChatGuild(string content)
		{
			chatHandler.SendMessage(ChatType.GUILD, 0, content);
		}

		public void ChatPrivate(long friendId, string content)
		{
			// Only private sends report the local length rejection through onSendMessageFail.
			// World, guild and room calls ignore SendMessage's result.
			if (!chatHandler.SendMessage(ChatType.PRIVATE, friendId, content)) 
			{
				onSendMessageFail(friendId);
			}
		}

		public void ChatRoom(string content)
		{
			chatHandler.SendMessage(ChatType.GAME_ROOM, 0, content);
		}

		private void OnNewMessage(NewMessageInbound inbound) 
		{
			onNewMessage(inbound.Type, inbound.SenderName, inbound.SenderPlayerId, inbound.Content);
		}

		private void OnSendMessageResult(SendMessageResultInbound inbound) 
		{
			// Any nonzero Code counts as failure. The int PlayerId widens to the callback's long
			// argument.
			if (inbound.Code != 0) 
			{
				onSendMessageFail(inbound.PlayerId);
			}
		}
	}
}
