// Stand-in for the game's server: ops 6 and 7, the data request (GetDataOutbound: the client's 11 cached bundle versions). 6 gets the bundles, the chest events (23) and today's missions (60); 7 the game config.
using System;
using System.Text.Json;

namespace GameServer.Handlers
{
	public static class GetData
	{
		/// <summary>
		/// One reply per bundle, on the bundle's own opcode: its version, then its data bytes only
		/// when the client's cached version differs.
		/// </summary>
		[Opcode(6)]
		public static void Bundles(Server server, Session session, Reader request)
		{
			foreach (string name in GameData.Bundles)
			{
				int cached = request.GetByte();
				JsonElement bundle = GameData.File(name);
				byte op = (byte)bundle.GetProperty("op").GetInt32();
				byte version = (byte)bundle.GetProperty("version").GetInt32();
				Writer reply = new Writer().PutByte(version);
				if (version != cached)
				{
					reply.PutBytes(GameData.Bytes(bundle.GetProperty("data")));
				}
				server.Push(session, op, reply);
			}
			server.Push(session, 23, new Writer().PutBytes(GameData.Bytes(GameData.File("chestevents"))));
			server.Push(session, 60, Missions(session.Account));
		}

		/// <summary>
		/// DailyMissionInbound: today's missions of data/missions.json with the player's progress.
		/// </summary>
		private static Writer Missions(Account account)
		{
			JsonElement missions = GameData.File("missions").GetProperty("missions");
			Writer writer = new Writer().PutByte((byte)missions.GetArrayLength());
			foreach (JsonElement mission in missions.EnumerateArray())
			{
				int id = mission.GetProperty("id").GetInt32();
				int progress = 0;
				if (account != null)
				{
					account.MissionProgress.TryGetValue(id, out progress);
				}
				writer.PutByte((byte)id);
				writer.PutShort((short)mission.GetProperty("descriptionId").GetInt32());
				writer.PutShort((short)mission.GetProperty("quantity").GetInt32());
				writer.PutShort((short)progress);
				writer.PutShort((short)mission.GetProperty("coin").GetInt32());
				writer.PutShort((short)mission.GetProperty("exp").GetInt32());
				writer.PutByte((byte)mission.GetProperty("randomCardNum").GetInt32());
				writer.PutBool(account != null && account.MissionsRewarded.Contains(id));
				writer.PutByte((byte)mission.GetProperty("place").GetInt32());
			}
			return writer;
		}

		/// <summary>
		/// GameConfigInbound, from data/config.json's "gameConfig".
		/// </summary>
		[Opcode(7)]
		public static void GameConfig(Server server, Session session, Reader request)
		{
			JsonElement config = GameData.File("config").GetProperty("gameConfig");
			server.Push(session, 7, new Writer().PutBytes(GameData.Bytes(config)));
		}
	}
}
