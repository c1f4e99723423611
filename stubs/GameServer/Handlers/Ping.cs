// Stand-in for the game's server: op 1, ping. Echoes the ping id.
namespace GameServer.Handlers
{
	public static class Ping
	{
		[Opcode(1)]
		public static void Handle(Server server, Session session, Reader request)
		{
			server.Push(session, 1, new Writer().PutByte(request.GetByte()));
		}
	}
}
