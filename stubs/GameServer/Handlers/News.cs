// Stand-in for the game's server: op 247, news. The list of data/news.json is pushed after each login (sub-op 1, GET_ALL_NEWS) and sent again if asked for.
using System;

namespace GameServer.Handlers
{
	public static class News
	{
		private const byte OPCODE = 247;

		private const byte GET_ALL_NEWS = 1;

		[Opcode(OPCODE)]
		public static void Handle(Server server, Session session, Reader request)
		{
			byte subOpCode = request.GetByte();
			if (subOpCode == GET_ALL_NEWS)
			{
				Push(server, session);
				return;
			}
			Console.WriteLine("[GameServer] news sub-op " + subOpCode + " not answered");
		}

		/// <summary>
		/// Sub-op 1, code 0, then the news (a u8 count and each News).
		/// </summary>
		public static void Push(Server server, Session session)
		{
			Writer reply = new Writer().PutByte(GET_ALL_NEWS).PutByte(0);
			reply.PutBytes(GameData.Bytes(GameData.File("news")));
			server.Push(session, OPCODE, reply);
		}
	}
}
