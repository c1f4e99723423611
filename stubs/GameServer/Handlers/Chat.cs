// Stand-in for the game's server: op 255, chat (sub-op first). A message (sub-op 1) goes to every logged-in player, the sender included, as sub-op 2; a private one only to the sender and its receiver.
using System.Collections.Generic;

namespace GameServer.Handlers
{
	public static class Chat
	{
		private const byte OPCODE = 255;

		private const byte MESSAGE_FROM_CLIENT = 1;

		private const byte MESSAGE_TO_CLIENT = 2;

		private const byte PRIVATE = 5;

		private const int MAX_LENGTH = 255;

		/// <summary>
		/// In: type u8, the receiver's id (i64) for a private message only, content. Out to each
		/// receiver: type, sender name, sender id, content. A refused message (nobody logged in,
		/// empty or longer than 255 characters, an offline receiver) gets sub-op 1 with code 1 and
		/// the receiver's id (i32, as SendMessageResultInbound reads it).
		/// </summary>
		[Opcode(OPCODE)]
		public static void Handle(Server server, Session session, Reader request)
		{
			byte subOpCode = request.GetByte();
			if (subOpCode != MESSAGE_FROM_CLIENT)
			{
				return;
			}
			byte type = request.GetByte();
			long receiverId = type == PRIVATE ? request.GetLong() : 0;
			string content = request.GetString(true);
			Account sender = session.Account;
			List<Session> receivers = new List<Session>();
			if (type == PRIVATE)
			{
				Account receiver = server.Accounts.FindUser(receiverId);
				if (receiver != null && receiver.Session != null)
				{
					receivers.Add(session);
					receivers.Add(receiver.Session);
				}
			}
			else
			{
				foreach (Account account in server.Accounts.All)
				{
					if (account.Session != null)
					{
						receivers.Add(account.Session);
					}
				}
			}
			if (sender == null || string.IsNullOrEmpty(content) || content.Length > MAX_LENGTH || receivers.Count == 0)
			{
				server.Push(session, OPCODE, new Writer().PutByte(MESSAGE_FROM_CLIENT).PutByte(1).PutInt((int)receiverId));
				return;
			}
			Writer message = new Writer().PutByte(MESSAGE_TO_CLIENT).PutByte(type).PutString(sender.Name, true).PutLong(sender.UserId).PutString(content, true);
			foreach (Session receiver in receivers)
			{
				server.Push(receiver, OPCODE, message);
			}
		}
	}
}
