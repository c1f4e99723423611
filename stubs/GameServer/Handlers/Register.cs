// Stand-in for the game's server: op 14, a new player's first hero (gender, element, name). Creates the account and answers with the op 3 login reply.
using System;

namespace GameServer.Handlers
{
	public static class Register
	{
		[Opcode(14)]
		public static void Handle(Server server, Session session, Reader request)
		{
			int gender = request.GetByte();
			int element = request.GetByte();
			string name = request.GetString(true);
			if (session.DeviceId == null)
			{
				Console.WriteLine("[GameServer] register before login, ignored");
				return;
			}
			Account account = server.Accounts.Find(session.DeviceId);
			if (account == null)
			{
				account = server.Accounts.Create(session.DeviceId, gender, element, name);
			}
			Login.LogIn(server, session, account);
		}
	}
}
