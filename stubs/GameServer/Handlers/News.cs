// Stand-in for the game's server: op 247, news. The list of data/news.json (its banner images on the web service beside the server) is pushed after each login (sub-op 1, GET_ALL_NEWS) and sent again if asked for; sub-op 2 (GET_NEWS) answers a page of it.
using System;
using System.Text.Json;

namespace GameServer.Handlers
{
	public static class News
	{
		private const byte OPCODE = 247;

		private const byte GET_ALL_NEWS = 1;

		private const byte GET_NEWS = 2;

		[Opcode(OPCODE)]
		public static void Handle(Server server, Session session, Reader request)
		{
			byte subOpCode = request.GetByte();
			if (subOpCode == GET_ALL_NEWS)
			{
				Push(server, session);
				return;
			}
			if (subOpCode == GET_NEWS)
			{
				Page(server, session, request.GetByte(), request.GetByte());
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
			reply.PutBytes(GameData.Bytes(List(server)));
			server.Push(session, OPCODE, reply);
		}

		/// <summary>
		/// The news of data/news.json, their images ("{web}" in ImageUrl) on the web service beside the server.
		/// </summary>
		private static JsonElement List(Server server)
		{
			return GameData.File("news", server.WebAddress);
		}

		/// <summary>
		/// Sub-op 2, code 0, then the news from offset, at most limit of them.
		/// </summary>
		private static void Page(Server server, Session session, int offset, int limit)
		{
			JsonElement news = List(server).GetProperty("news:obj[u8]");
			int start = Math.Min(offset, news.GetArrayLength());
			int count = Math.Min(limit, news.GetArrayLength() - start);
			Writer reply = new Writer().PutByte(GET_NEWS).PutByte(0).PutByte((byte)count);
			for (int i = start; i < start + count; i++)
			{
				reply.PutBytes(GameData.Bytes(news[i]));
			}
			server.Push(session, OPCODE, reply);
		}
	}
}
