// Stand-in for the game's server: ops 6 and 7, the data request (GetDataOutbound: the client's 11 cached bundle versions). 6 gets the bundles, 7 the game config.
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
