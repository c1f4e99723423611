// Stand-in for the game's server: op 2, handshake. Takes the client version (i16) and answers code 0 (accepted).
using System;

namespace GameServer.Handlers
{
	public static class Handshake
	{
		[Opcode(2)]
		public static void Handle(Server server, Session session, Reader request)
		{
			short version = request.GetShort();
			Console.WriteLine("[GameServer] handshake, client version " + version);
			server.Push(session, 2, new Writer().PutByte(0));
		}
	}
}
