// Stand-in for the game's server: the state of play between players (matchmaking queue, friend rooms, matches with their grid and bombs) and the timer thread that runs fuses, clocks and room waits.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
	public class Arena
	{
		/// <summary>
		/// Players waiting for a PVP opponent (op 101) with their loadout, in the order they came.
		/// </summary>
		public readonly List<RoomGuest> Queue = new List<RoomGuest>();

		public readonly List<FriendRoom> Rooms = new List<FriendRoom>();

		public readonly List<Match> Matches = new List<Match>();

		private int nextRoomId = 1;

		public int NewRoomId()
		{
			return nextRoomId++;
		}

		/// <summary>
		/// Starts the timer: every 50 ms, under the handlers' lock, the due bombs explode, the match
		/// clocks and the room waits are checked.
		/// </summary>
		public void Start(Server server)
		{
			Thread timer = new Thread(() =>
			{
				while (true)
				{
					Thread.Sleep(50);
					server.Locked(() => Tick(server));
				}
			});
			timer.IsBackground = true;
			timer.Name = "GameServer arena";
			timer.Start();
		}

		private void Tick(Server server)
		{
			foreach (Match match in Matches.ToArray())
			{
				Handlers.Pvp.Tick(server, match);
			}
			foreach (FriendRoom room in Rooms.ToArray())
			{
				Handlers.FriendRooms.Tick(server, room);
			}
		}

		/// <summary>
		/// The player's connection is gone: out of the queue, out of a room, out of a match.
		/// </summary>
		public void Leave(Server server, Account account)
		{
			Queue.RemoveAll(waiting => waiting.Account == account);
			account.Queued = false;
			if (account.Room != null)
			{
				Handlers.FriendRooms.Leave(server, account);
			}
			if (account.Match != null)
			{
				Handlers.Pvp.Leave(server, account, false);
			}
		}
	}

	/// <summary>
	/// A player's loadout for a match (PVPEquipped): hero, items, power-ups, bomb style, bomb
	/// effect, skin.
	/// </summary>
	public class Equip
	{
		public int Hero;
		public List<int> Items = new List<int>();
		public List<int> PowerUps = new List<int>();
		public int Bomb;
		public int Effect;
		public int Skin;

		public static Equip Read(Reader request)
		{
			Equip equip = new Equip();
			equip.Hero = request.GetByte();
			int count = request.GetByte();
			for (int i = 0; i < count; i++)
			{
				equip.Items.Add(request.GetByte());
			}
			count = request.GetByte();
			for (int i = 0; i < count; i++)
			{
				equip.PowerUps.Add(request.GetByte());
			}
			equip.Bomb = None(request.GetByte());
			equip.Effect = None(request.GetByte());
			equip.Skin = None(request.GetByte());
			return equip;
		}

		/// <summary>
		/// The client sends an empty slot as -1 (255 in its byte); the records a match sends back use 0 for none, as
		/// CharacterInfo(InfoPVP) reads a skin.
		/// </summary>
		private static int None(int id)
		{
			return id == 255 ? 0 : id;
		}
	}

	/// <summary>
	/// A friend room (ops 103–107): the host, the invited friends with their answer (0 waiting,
	/// 1 joined, 2 refused) and until when the invitations wait.
	/// </summary>
	public class FriendRoom
	{
		public int Id;
		public Account Host;
		public Equip HostEquip;
		public int Capacity;
		public List<RoomGuest> Guests = new List<RoomGuest>();
		public DateTime Expires;
	}

	/// <summary>
	/// A player with a loadout: a friend room's guest (State 0 waiting, 1 joined, 2 refused) or a
	/// player in the matchmaking queue.
	/// </summary>
	public class RoomGuest
	{
		public Account Account;
		public int State;
		public Equip Equip;
	}

	/// <summary>
	/// A match: mode (2 PVP, 3 friend room), the grid (the map's codes; a broken brick becomes 0),
	/// the items lying on it by cell, the players, the live bombs, and the clock started by op 112.
	/// </summary>
	public class Match
	{
		public int Mode;
		public int Element;
		public int Width;
		public int Height;
		public int[] Map;
		public int TimeLongGame;
		public Dictionary<int, int> Items = new Dictionary<int, int>();
		public List<Fighter> Fighters = new List<Fighter>();
		public List<BombState> Bombs = new List<BombState>();
		public DateTime EndsAt;
		public bool Started;
		public bool Over;
		public Random Random;
		public int LastBombId;
	}

	/// <summary>
	/// A player in a match: id in the match (from 1), loadout, cell, hp and what the hero's data
	/// gives (damage, bomb range and count, fuse), whether the Main scene is loaded.
	/// </summary>
	public class Fighter
	{
		public Account Account;
		public int Id;
		public Equip Equip;
		public int Level;
		public int Star;
		public int Gender;
		public int Element;
		public int Spawn;
		public int Cell;
		public short X;
		public short Y;
		public int Hp;
		public int Damage;
		public int Range;
		public int MaxBombs;
		public float Fuse;
		public int Kills;
		public bool Loaded;
		public bool Alive = true;
		public bool Left;
	}

	public class BombState
	{
		public int Id;
		public int Cell;
		public Fighter Owner;
		public DateTime At;
	}
}
