// Stand-in for the game's server: link device. Op 17 gives the player a code that lives a few minutes; op 18, sent from another device with that code, moves the account to that device.
using System;

namespace GameServer.Handlers
{
	public static class LinkDevice
	{
		private const string LETTERS = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

		private static readonly Random random = new Random(17);

		/// <summary>
		/// LinkDeviceReceiveCodeInbound: code, then the seconds the code lives (i16) and the code.
		/// </summary>
		[Opcode(17)]
		public static void GetCode(Server server, Session session, Reader request)
		{
			Account account = session.Account;
			if (account == null)
			{
				server.Push(session, 17, new Writer().PutByte(1));
				return;
			}
			if (account.LinkCode != null)
			{
				server.Accounts.LinkCodes.Remove(account.LinkCode);
			}
			string code;
			do
			{
				char[] letters = new char[6];
				for (int i = 0; i < letters.Length; i++)
				{
					letters[i] = LETTERS[random.Next(LETTERS.Length)];
				}
				code = new string(letters);
			}
			while (server.Accounts.LinkCodes.ContainsKey(code));
			int seconds = Products.Lobby("linkCodeSeconds");
			account.LinkCode = code;
			account.LinkCodeUntil = DateTime.UtcNow.AddSeconds(seconds);
			server.Accounts.LinkCodes[code] = account;
			server.Push(session, 17, new Writer().PutByte(0).PutShort((short)seconds).PutString(code, true));
		}

		/// <summary>
		/// A return code: 0 when the code is known and alive; the account then belongs to this
		/// connection's device and this connection, and a connection still on it elsewhere gets op 0
		/// code 3 (logged in elsewhere). Code 1: unknown, expired or the player's own code.
		/// </summary>
		[Opcode(18)]
		public static void SendCode(Server server, Session session, Reader request)
		{
			string code = request.GetString(true).Trim().ToUpperInvariant();
			Account target;
			if (session.DeviceId == null || !server.Accounts.LinkCodes.TryGetValue(code, out target)
				|| target.LinkCodeUntil < DateTime.UtcNow || target == session.Account)
			{
				server.Push(session, 18, new Writer().PutByte(1));
				return;
			}
			server.Accounts.LinkCodes.Remove(code);
			target.LinkCode = null;
			if (target.Session != null && target.Session != session)
			{
				server.Push(target.Session, 0, new Writer().PutByte(3));
				target.Session.Account = null;
			}
			if (session.Account != null && session.Account.Session == session)
			{
				session.Account.Session = null;
			}
			server.Accounts.MoveTo(target, session.DeviceId);
			target.Session = session;
			session.Account = target;
			Console.WriteLine("[GameServer] link device: user " + target.UserId + " now on device " + session.DeviceId);
			server.Push(session, 18, new Writer().PutByte(0));
		}
	}
}
