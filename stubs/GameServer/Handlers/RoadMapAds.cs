// Stand-in for the game's server: op 76, the road map's video rewards (RoadMapAdsDataInbound), from data/roadmapads.json.
namespace GameServer.Handlers
{
	public static class RoadMapAds
	{
		[Opcode(76)]
		public static void Handle(Server server, Session session, Reader request)
		{
			server.Push(session, 76, new Writer().PutBytes(GameData.Bytes(GameData.File("roadmapads"))));
		}
	}
}
