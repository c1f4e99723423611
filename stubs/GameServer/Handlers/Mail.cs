// Stand-in for the game's server: op 252, mail (sub-op first). 1 a page of the player's mail box, 10 a mail to another player, 11 a feedback mail, 20 open, 21 claim the rewards, 30 delete, 31 delete the opened mails; a mail put in an online player's box pushes sub-op 2 (new mail).
using System;
using System.Collections.Generic;

namespace GameServer.Handlers
{
	public static class Mail
	{
		private const byte OPCODE = 252;

		private const byte GET_MAILS = 1;

		private const byte NEW_MAIL_NOTIFICATION = 2;

		private const byte CREATE_MAIL = 10;

		private const byte CREATE_FEEDBACK_MAIL = 11;

		private const byte OPEN_MAIL = 20;

		private const byte CLAIM_MAIL_REWARD = 21;

		private const byte DELETE_MAIL = 30;

		private const byte DELETE_OPENED_MAILS = 31;

		/// <summary>
		/// Return codes (BaseReturnCode): 0 success, 1 fail, 4 not found.
		/// </summary>
		private const byte SUCCESS = 0;

		private const byte FAIL = 1;

		private const byte NOT_FOUND = 4;

		private const int NEW = 0;

		private const int OPENED = 1;

		private const int REWARD_RECEIVED = 2;

		private const int DAYS_BEFORE_EXPIRE = 90;

		[Opcode(OPCODE)]
		public static void Handle(Server server, Session session, Reader request)
		{
			byte subOpCode = request.GetByte();
			Account account = session.Account;
			Writer reply = new Writer().PutByte(subOpCode);
			switch (subOpCode)
			{
				case GET_MAILS:
					GetMails(account, request.GetShort(), request.GetShort(), reply);
					break;
				case CREATE_MAIL:
					CreateMail(server, account, request, reply);
					break;
				case CREATE_FEEDBACK_MAIL:
					string subject = request.GetString(true);
					string content = request.GetString(true);
					Console.WriteLine("[GameServer] feedback from " + (account == null ? "nobody" : account.Name) + ": " + subject + ": " + content);
					reply.PutByte(account == null ? FAIL : SUCCESS);
					break;
				case OPEN_MAIL:
					OpenMail(account, request.GetString(true), reply);
					break;
				case CLAIM_MAIL_REWARD:
					ClaimMailReward(account, request.GetString(true), reply);
					break;
				case DELETE_MAIL:
					MailState mail = Find(account, request.GetString(true));
					if (mail != null)
					{
						account.Mails.Remove(mail);
					}
					reply.PutByte(mail == null ? NOT_FOUND : SUCCESS);
					break;
				case DELETE_OPENED_MAILS:
					DeleteOpenedMails(account, reply);
					break;
				default:
					Console.WriteLine("[GameServer] mail sub-op " + subOpCode + " not answered");
					return;
			}
			server.Push(session, OPCODE, reply);
		}

		/// <summary>
		/// Code 0, then a u8 count and each Mail of the page; code 1 when nobody is logged in.
		/// </summary>
		private static void GetMails(Account account, int offset, int limit, Writer reply)
		{
			if (account == null)
			{
				reply.PutByte(FAIL);
				return;
			}
			var mails = account.Mails;
			int start = Math.Min(Math.Max(offset, 0), mails.Count);
			int count = Math.Min(Math.Max(limit, 0), Math.Min(mails.Count - start, 255));
			reply.PutByte(SUCCESS).PutByte((byte)count);
			for (int i = start; i < start + count; i++)
			{
				Write(mails[i], reply);
			}
		}

		/// <summary>
		/// Subject, content, sender name, sender id, receiver id (strings with a u16 length, as
		/// the client's loose send writes them). The sender must be the player; the mail goes to
		/// the receiver's box and the sender gets it back.
		/// </summary>
		private static void CreateMail(Server server, Account account, Reader request, Writer reply)
		{
			MailState mail = new MailState();
			mail.Subject = request.GetString(true);
			mail.Content = request.GetString(true);
			mail.SenderName = request.GetString(true);
			mail.SenderPlayerId = request.GetLong();
			long receiverId = request.GetLong();
			Account receiver = server.Accounts.FindUser(receiverId);
			if (account == null || receiver == null || receiver == account || mail.SenderPlayerId != account.UserId)
			{
				reply.PutByte(account == null || receiver == null ? NOT_FOUND : FAIL);
				return;
			}
			mail.SenderType = 1;
			mail.SentTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			mail.ExpireTime = DateTimeOffset.UtcNow.AddDays(DAYS_BEFORE_EXPIRE).ToUnixTimeMilliseconds();
			Give(server, receiver, mail);
			reply.PutByte(SUCCESS);
			Write(mail, reply);
		}

		private static void OpenMail(Account account, string mailId, Writer reply)
		{
			MailState mail = Find(account, mailId);
			if (mail == null)
			{
				reply.PutByte(NOT_FOUND);
				return;
			}
			if (mail.State == NEW)
			{
				mail.State = OPENED;
			}
			reply.PutByte(SUCCESS);
		}

		/// <summary>
		/// Code 0, then the rewards (u8 count, Reward: type u8, subType u8, value i32), now the
		/// player's; code 1 when there are none left to take.
		/// </summary>
		private static void ClaimMailReward(Account account, string mailId, Writer reply)
		{
			MailState mail = Find(account, mailId);
			if (mail == null)
			{
				reply.PutByte(NOT_FOUND);
				return;
			}
			if (mail.State == REWARD_RECEIVED || mail.Rewards.Count == 0)
			{
				reply.PutByte(FAIL);
				return;
			}
			mail.State = REWARD_RECEIVED;
			reply.PutByte(SUCCESS).PutByte((byte)mail.Rewards.Count);
			foreach (RewardState reward in mail.Rewards)
			{
				Products.Give(account, new Reward { Type = reward.Type, Id = reward.SubType, Quantity = reward.Value });
				reply.PutByte((byte)reward.Type).PutByte((byte)reward.SubType).PutInt(reward.Value);
			}
		}

		/// <summary>
		/// Deletes the opened mails with nothing left to take; code 0, then their ids (a u16 count,
		/// as ByteBuf.GetStringList reads it).
		/// </summary>
		private static void DeleteOpenedMails(Account account, Writer reply)
		{
			if (account == null)
			{
				reply.PutByte(FAIL);
				return;
			}
			List<MailState> opened = account.Mails.FindAll(m => m.State == REWARD_RECEIVED || (m.State == OPENED && m.Rewards.Count == 0));
			reply.PutByte(SUCCESS).PutUshort((ushort)opened.Count);
			foreach (MailState mail in opened)
			{
				account.Mails.Remove(mail);
				reply.PutString(mail.MailId, true);
			}
		}

		private static MailState Find(Account account, string mailId)
		{
			return account == null ? null : account.Mails.Find(m => m.MailId == mailId);
		}

		/// <summary>
		/// Puts a mail in the player's box with an id of its own, and tells the player if online
		/// (sub-op 2, no payload).
		/// </summary>
		public static void Give(Server server, Account account, MailState mail)
		{
			mail.MailId = account.UserId + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			account.Mails.Insert(0, mail);
			if (account.Session != null)
			{
				server.Push(account.Session, OPCODE, new Writer().PutByte(NEW_MAIL_NOTIFICATION));
			}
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
