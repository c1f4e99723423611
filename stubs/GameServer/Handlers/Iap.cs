// Stand-in for the game's server: op 22, a paid store purchase. The store stand-in (stubs/Unity/Purchasing.cs) declines
// every purchase, so no receipt it could verify ever comes: each is refused with code 1.
using System;

namespace GameServer.Handlers
{
	public static class Iap
	{
		/// <summary>
		/// IAPOutbound: sku, receipt (i32 length). IAPInbound: code 1, refused.
		/// </summary>
		[Opcode(22)]
		public static void Handle(Server server, Session session, Reader request)
		{
			Console.WriteLine("[GameServer] store purchase of " + request.GetString(true) + " refused");
			server.Push(session, 22, new Writer().PutByte(1));
		}
	}
}
