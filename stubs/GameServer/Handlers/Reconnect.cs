// Stand-in for the game's server: reconnect. Op 9 puts a logged-in account back on a new connection by its user id and the reconnect key of its login; op 126 asks for the result of a match that ended while away.
using System;
using System.Linq;

namespace GameServer.Handlers
{
	public static class Reconnect
	{
		/// <summary>
		/// ReconnectOutbound: user id, then the key (u8 length). ReconnectInbound: code 0 and
		/// whether the player is back in a match room, or code 1 (the client then logs in again).
		/// The stand-in keeps no match across a lost connection, so the room is never rejoined.
		/// </summary>
		[Opcode(9)]
		public static void Handle(Server server, Session session, Reader request)
		{
			long userId = request.GetLong();
			int length = request.GetByte();
			byte[] key = new byte[length];
			for (int i = 0; i < length; i++)
			{
				key[i] = request.GetByte();
			}
			Account account = server.Accounts.FindUser(userId);
			if (account == null || account.ReconnectKey == null || !account.ReconnectKey.SequenceEqual(key))
			{
				server.Push(session, 9, new Writer().PutByte(1));
				return;
			}
			if (account.Session != null && account.Session != session)
			{
				server.Push(account.Session, 0, new Writer().PutByte(3));
				account.Session.Account = null;
			}
			account.Session = session;
			session.Account = account;
			session.DeviceId = account.DeviceId;
			Console.WriteLine("[GameServer] reconnect: user " + account.UserId);
			server.Push(session, 9, new Writer().PutByte(0).PutBool(false));
		}

		/// <summary>
		/// PVPEndGame_Reconnect_Inbound: code 1, no result kept; the client goes back to the lobby.
		/// </summary>
		[Opcode(126)]
		public static void MatchResult(Server server, Session session, Reader request)
		{
			server.Push(session, 126, new Writer().PutByte(1));
		}
	}
}
