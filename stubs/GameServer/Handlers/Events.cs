// Stand-in for the game's server: op 253, events. Sub-op 1 lists the active events, sub-op 2 the player's event data, both from data/events.json.
using System;

namespace GameServer.Handlers
{
	public static class Events
	{
		private const byte OPCODE = 253;

		[Opcode(OPCODE)]
		public static void Handle(Server server, Session session, Reader request)
		{
			byte subOpCode = request.GetByte();
			string part;
			switch (subOpCode)
			{
				case 1:
					part = "active";
					break;
				case 2:
					part = "playerData";
					break;
				default:
					Console.WriteLine("[GameServer] event sub-op " + subOpCode + " not answered");
					return;
			}
			Writer reply = new Writer().PutByte(subOpCode).PutByte(0);
			reply.PutBytes(GameData.Bytes(GameData.File("events").GetProperty(part)));
			server.Push(session, OPCODE, reply);
		}
	}
}
