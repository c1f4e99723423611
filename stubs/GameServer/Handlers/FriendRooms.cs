// Stand-in for the game's server: friend rooms (ops 103, 104, 107 from the client; 105 and 106 to it). The host invites friends, each answers; when nobody is left to answer and one joined, the room's match starts (109 mode 3, then 112).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer.Handlers
{
	public static class FriendRooms
	{
		/// <summary>
		/// Op 103, FriendRoomOutbound (mode, capacity, guests' ids, loadout): FriendRoomInbound code 0
		/// and 106 to each invited friend that is online and free, then 105 to the host; code 1 when
		/// none is (the client says the friend is busy) or the host is busy.
		/// </summary>
		[Opcode(103)]
		public static void Create(Server server, Session session, Reader request)
		{
			int mode = request.GetByte();
			int capacity = request.GetByte();
			List<long> guests = Ids(request);
			Equip equip = Equip.Read(request);
			Account host = session.Account;
			List<Account> invited = Invitable(server, guests, capacity - 1);
			if (host == null || host.Room != null || host.Match != null || host.Queued || invited.Count == 0)
			{
				server.Push(session, 103, new Writer().PutByte(1));
				return;
			}
			FriendRoom room = new FriendRoom { Id = server.Arena.NewRoomId(), Host = host, HostEquip = equip, Capacity = capacity };
			room.Expires = DateTime.UtcNow.AddSeconds(Wait());
			host.Room = room;
			server.Arena.Rooms.Add(room);
			server.Push(session, 103, new Writer().PutByte(0));
			Invite(server, room, invited, mode);
			State(server, room);
		}

		/// <summary>
		/// Op 104, ReplyFriendInvitation (room id i16, accept, loadout when accepting): code 0, or 1
		/// when the room is gone or did not invite this player; 105 to the room; the match starts
		/// when nobody is left to answer and one joined.
		/// </summary>
		[Opcode(104)]
		public static void Reply(Server server, Session session, Reader request)
		{
			int roomId = request.GetShort();
			bool accept = request.GetBool();
			Equip equip = accept ? Equip.Read(request) : null;
			FriendRoom room = server.Arena.Rooms.FirstOrDefault(open => open.Id == roomId);
			RoomGuest guest = room == null ? null : room.Guests.FirstOrDefault(invited => invited.Account == session.Account && invited.State == 0);
			if (guest == null || (accept && (guest.Account.Match != null || guest.Account.Queued)))
			{
				server.Push(session, 104, new Writer().PutByte(1));
				return;
			}
			guest.State = accept ? 1 : 2;
			guest.Equip = equip;
			if (accept)
			{
				guest.Account.Room = room;
			}
			server.Push(session, 104, new Writer().PutByte(0));
			State(server, room);
			StartIfAnswered(server, room);
		}

		/// <summary>
		/// Op 107, FriendInviteMoreOutbound (count, ids): the host invites more friends (106 to those
		/// online and free, the wait starts again); code 0, or 1 when not a room's host; 105 to the host.
		/// </summary>
		[Opcode(107)]
		public static void InviteMore(Server server, Session session, Reader request)
		{
			List<long> ids = Ids(request);
			FriendRoom room = session.Account == null ? null : session.Account.Room;
			if (room == null || room.Host != session.Account)
			{
				server.Push(session, 107, new Writer().PutByte(1));
				return;
			}
			List<Account> invited = Invitable(server, ids.Where(id => room.Guests.All(guest => guest.Account.UserId != id)).ToList(),
				room.Capacity - 1 - room.Guests.Count(guest => guest.State != 2));
			room.Expires = DateTime.UtcNow.AddSeconds(Wait());
			server.Push(session, 107, new Writer().PutByte(0));
			Invite(server, room, invited, 1);
			State(server, room);
		}

		/// <summary>
		/// Run by the arena's timer: when the wait is over, the friends that did not answer are told
		/// the room closed (106 code 1) and count as refusing.
		/// </summary>
		public static void Tick(Server server, FriendRoom room)
		{
			if (DateTime.UtcNow < room.Expires)
			{
				return;
			}
			room.Expires = DateTime.MaxValue;
			foreach (RoomGuest guest in room.Guests.Where(guest => guest.State == 0))
			{
				guest.State = 2;
				Closed(server, guest.Account);
			}
			State(server, room);
			StartIfAnswered(server, room);
		}

		/// <summary>
		/// The player leaves the room (102 or its connection is gone). A host closes it: every friend
		/// that was invited or joined gets 106 code 1. A guest counts as refusing; 105 to the room.
		/// </summary>
		public static void Leave(Server server, Account account)
		{
			FriendRoom room = account.Room;
			account.Room = null;
			if (room.Host == account)
			{
				server.Arena.Rooms.Remove(room);
				foreach (RoomGuest guest in room.Guests.Where(guest => guest.State != 2))
				{
					if (guest.Account.Room == room)
					{
						guest.Account.Room = null;
					}
					Closed(server, guest.Account);
				}
				return;
			}
			RoomGuest left = room.Guests.First(guest => guest.Account == account);
			left.State = 2;
			State(server, room);
		}

		private static void StartIfAnswered(Server server, FriendRoom room)
		{
			if (room.Guests.Any(guest => guest.State == 0) || room.Guests.All(guest => guest.State != 1))
			{
				return;
			}
			server.Arena.Rooms.Remove(room);
			List<RoomGuest> players = new List<RoomGuest> { new RoomGuest { Account = room.Host, State = 1, Equip = room.HostEquip } };
			players.AddRange(room.Guests.Where(guest => guest.State == 1));
			foreach (RoomGuest player in players)
			{
				player.Account.Room = null;
			}
			Pvp.Start(server, Pvp.FRIENDS, players);
		}

		/// <summary>
		/// 106 code 0 to each: room id i16, host id, host name, avatar, group (the room's mode),
		/// capacity, seconds to answer.
		/// </summary>
		private static void Invite(Server server, FriendRoom room, List<Account> invited, int mode)
		{
			foreach (Account friend in invited)
			{
				room.Guests.Add(new RoomGuest { Account = friend });
				Writer invitation = new Writer().PutByte(0).PutShort((short)room.Id).PutLong(room.Host.UserId);
				invitation.PutString(room.Host.Name, true).PutByte((byte)room.Host.AvatarId);
				invitation.PutByte((byte)mode).PutByte((byte)room.Capacity).PutByte((byte)Wait());
				server.Push(friend.Session, 106, invitation);
			}
		}

		/// <summary>
		/// 105 to the host and the friends that joined: u8 count, then each invited friend (id,
		/// state 0 waiting, 1 joined, 2 refused, name, avatar).
		/// </summary>
		private static void State(Server server, FriendRoom room)
		{
			Writer state = new Writer().PutByte((byte)room.Guests.Count);
			foreach (RoomGuest guest in room.Guests)
			{
				state.PutLong(guest.Account.UserId).PutByte((byte)guest.State).PutString(guest.Account.Name, true).PutByte((byte)guest.Account.AvatarId);
			}
			foreach (Account member in new[] { room.Host }.Concat(room.Guests.Where(guest => guest.State == 1).Select(guest => guest.Account)))
			{
				if (member.Session != null && member.Room == room)
				{
					server.Push(member.Session, 105, state);
				}
			}
		}

		private static void Closed(Server server, Account account)
		{
			if (account.Session != null)
			{
				server.Push(account.Session, 106, new Writer().PutByte(1));
			}
		}

		/// <summary>
		/// The friends among these ids that are online and free, at most room places.
		/// </summary>
		private static List<Account> Invitable(Server server, List<long> ids, int places)
		{
			List<Account> invitable = new List<Account>();
			foreach (long id in ids)
			{
				Account friend = server.Accounts.FindUser(id);
				if (friend != null && friend.Session != null && !friend.Busy && invitable.Count < places && !invitable.Contains(friend))
				{
					invitable.Add(friend);
				}
			}
			return invitable;
		}

		private static List<long> Ids(Reader request)
		{
			List<long> ids = new List<long>();
			int count = request.GetByte();
			for (int i = 0; i < count; i++)
			{
				ids.Add(request.GetLong());
			}
			return ids;
		}

		private static int Wait()
		{
			return GameData.File("pvp").GetProperty("roomWait").GetInt32();
		}
	}
}
