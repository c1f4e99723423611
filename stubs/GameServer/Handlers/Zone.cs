// Stand-in for the game's server: op 80, where the player is now (0 lobby, 1 campaign, 2 PVE, 3 PVP or friend room host). Recorded; no reply.
namespace GameServer.Handlers
{
	public static class Zone
	{
		[Opcode(80)]
		public static void Handle(Server server, Session session, Reader request)
		{
			int zone = request.GetByte();
			if (session.Account != null)
			{
				session.Account.Zone = zone;
			}
		}
	}
}
