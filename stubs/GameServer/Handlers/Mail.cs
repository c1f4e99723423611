// Stand-in for the game's server: op 252, mail (sub-op first). Sub-op 1, GET_MAILS: a page of the player's mail box.
using System;

namespace GameServer.Handlers
{
	public static class Mail
	{
		private const byte OPCODE = 252;

		private const byte GET_MAILS = 1;

		[Opcode(OPCODE)]
		public static void Handle(Server server, Session session, Reader request)
		{
			byte subOpCode = request.GetByte();
			if (subOpCode == GET_MAILS)
			{
				GetMails(server, session, request.GetShort(), request.GetShort());
				return;
			}
			Console.WriteLine("[GameServer] mail sub-op " + subOpCode + " not answered");
		}

		/// <summary>
		/// Code 0, then a u8 count and each Mail of the page; code 1 when nobody is logged in.
		/// </summary>
		private static void GetMails(Server server, Session session, int offset, int limit)
		{
			Writer reply = new Writer().PutByte(GET_MAILS);
			if (session.Account == null)
			{
				server.Push(session, OPCODE, reply.PutByte(1));
				return;
			}
			var mails = session.Account.Mails;
			int start = Math.Min(Math.Max(offset, 0), mails.Count);
			int count = Math.Min(Math.Max(limit, 0), Math.Min(mails.Count - start, 255));
			reply.PutByte(0).PutByte((byte)count);
			for (int i = start; i < start + count; i++)
			{
				Write(mails[i], reply);
			}
			server.Push(session, OPCODE, reply);
		}

		public static void Write(MailState mail, Writer writer)
		{
			writer.PutString(mail.MailId, true);
			writer.PutByte((byte)mail.MailType).PutByte((byte)mail.DisplayType).PutByte((byte)mail.State);
			writer.PutLong(mail.SentTime).PutLong(mail.ExpireTime);
			writer.PutByte((byte)mail.Rewards.Count);
			foreach (RewardState reward in mail.Rewards)
			{
				writer.PutByte((byte)reward.Type).PutByte((byte)reward.SubType).PutInt(reward.Value);
			}
			writer.PutString(mail.Subject, false).PutString(mail.Content, false);
			writer.PutString(mail.SenderName, true).PutLong(mail.SenderPlayerId).PutByte((byte)mail.SenderType);
		}
	}
}
