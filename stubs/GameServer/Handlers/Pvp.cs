// Stand-in for the game's server: PVP (ops 101, 102, 111, 130, 131, 134, 136, 138 from the client; 109, 112, 130, 131, 134, 135, 136, 138, 146, 108, 113, 147 to it). Pairs two players, runs the match on the grid of data/pvp.json: bombs explode after their fuse (the arena's timer), the end comes when one hero is left or time is up.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer.Handlers
{
	public static class Pvp
	{
		/// <summary>
		/// Mode of a ranked match (its 108 carries rewards) and of a friend room's match (no rewards).
		/// </summary>
		public const int RANKED = 2;

		public const int FRIENDS = 3;

		private static readonly int[][] directions = { new[] { -1, 0 }, new[] { 1, 0 }, new[] { 0, -1 }, new[] { 0, 1 } };

		/// <summary>
		/// Op 101, RoomPVPOutbound (mode, loadout): RoomPVPInbound code 0 and into the queue; code 6
		/// (the client then leaves with 102) when already queued, in a room or in a match. The first
		/// two players of the queue are paired.
		/// </summary>
		[Opcode(101)]
		public static void Join(Server server, Session session, Reader request)
		{
			request.GetByte();
			Equip equip = Equip.Read(request);
			Account account = session.Account;
			if (account == null)
			{
				server.Push(session, 101, new Writer().PutByte(1));
				return;
			}
			if (account.Queued || account.Room != null || account.Match != null)
			{
				server.Push(session, 101, new Writer().PutByte(6));
				return;
			}
			account.Queued = true;
			server.Arena.Queue.Add(new RoomGuest { Account = account, State = 1, Equip = equip });
			server.Push(session, 101, new Writer().PutByte(0));
			if (server.Arena.Queue.Count >= 2)
			{
				List<RoomGuest> pair = server.Arena.Queue.GetRange(0, 2);
				server.Arena.Queue.RemoveRange(0, 2);
				Start(server, RANKED, pair);
			}
		}

		/// <summary>
		/// Op 102 (empty), leave: out of the queue or the friend room (102 code 0), or out of a match
		/// (the leaver gets 147, the others 113).
		/// </summary>
		[Opcode(102)]
		public static void LeaveRoom(Server server, Session session, Reader request)
		{
			Account account = session.Account;
			if (account != null && account.Match != null)
			{
				Leave(server, account, true);
				return;
			}
			if (account != null)
			{
				server.Arena.Queue.RemoveAll(waiting => waiting.Account == account);
				account.Queued = false;
				if (account.Room != null)
				{
					FriendRooms.Leave(server, account);
				}
			}
			server.Push(session, 102, new Writer().PutByte(0));
		}

		/// <summary>
		/// Op 111 (empty), ready: the player's hero is up in the match scene.
		/// </summary>
		[Opcode(111)]
		public static void Ready(Server server, Session session, Reader request)
		{
			if (session.Account != null)
			{
				Loaded(server, session.Account);
			}
		}

		/// <summary>
		/// Op 130, PVPMoveOutbound (x, y as i16 hundredths): kept, relayed to the others as 130
		/// (id, x, y); an item on the cell it reaches is eaten (135 to all).
		/// </summary>
		[Opcode(130)]
		public static void Move(Server server, Session session, Reader request)
		{
			short x = request.GetShort();
			short y = request.GetShort();
			Fighter fighter = Playing(session.Account);
			if (fighter == null)
			{
				return;
			}
			Match match = fighter.Account.Match;
			fighter.X = x;
			fighter.Y = y;
			int column = (int)Math.Round((x / 100f + 3.2f) / 0.4f);
			int row = (int)Math.Round((1.3f - y / 100f) / 0.4f);
			if (column >= 0 && column < match.Width && row >= 0 && row < match.Height)
			{
				fighter.Cell = row * match.Width + column;
			}
			Writer move = new Writer().PutByte((byte)fighter.Id).PutShort(x).PutShort(y);
			foreach (Fighter other in match.Fighters)
			{
				if (other != fighter)
				{
					Send(server, other, 130, move);
				}
			}
			int type;
			if (match.Items.TryGetValue(fighter.Cell, out type))
			{
				match.Items.Remove(fighter.Cell);
				Eat(fighter, type);
				SendAll(server, match, 135, new Writer().PutShort((short)fighter.Cell).PutByte((byte)fighter.Id).PutByte((byte)type).PutShort(1));
			}
		}

		/// <summary>
		/// Op 131, PutBombOutbound (cell i16): on a free cell, within the hero's bomb count, a bomb
		/// with a fuse from the hero's data; 131 to all (id, bomb id, type 0 normal, bomb style, cell).
		/// </summary>
		[Opcode(131)]
		public static void PutBomb(Server server, Session session, Reader request)
		{
			int cell = request.GetShort();
			Fighter fighter = Playing(session.Account);
			if (fighter == null)
			{
				return;
			}
			Match match = fighter.Account.Match;
			if (cell < 0 || cell >= match.Map.Length || match.Map[cell] != 0 || match.Bombs.Any(bomb => bomb.Cell == cell)
				|| match.Bombs.Count(bomb => bomb.Owner == fighter) >= fighter.MaxBombs)
			{
				return;
			}
			BombState placed = new BombState { Id = NextBombId(match), Cell = cell, Owner = fighter, At = DateTime.UtcNow.AddSeconds(fighter.Fuse) };
			match.Bombs.Add(placed);
			SendAll(server, match, 131, new Writer().PutByte((byte)fighter.Id).PutByte((byte)placed.Id).PutByte(0)
				.PutByte((byte)fighter.Equip.Bomb).PutShort((short)cell));
		}

		/// <summary>
		/// Op 134 (empty), set off the bombs: the player's bombs explode now.
		/// </summary>
		[Opcode(134)]
		public static void ActiveBomb(Server server, Session session, Reader request)
		{
			Fighter fighter = Playing(session.Account);
			if (fighter == null)
			{
				return;
			}
			foreach (BombState bomb in fighter.Account.Match.Bombs.Where(bomb => bomb.Owner == fighter))
			{
				bomb.At = DateTime.UtcNow;
			}
			Explode(server, fighter.Account.Match);
		}

		/// <summary>
		/// Op 136, UseItemOutbound (item id): one of the player's items is spent; 136 to all (id, item).
		/// </summary>
		[Opcode(136)]
		public static void UseItem(Server server, Session session, Reader request)
		{
			int item = request.GetByte();
			Fighter fighter = Playing(session.Account);
			if (fighter == null)
			{
				return;
			}
			ItemState owned = fighter.Account.Items.FirstOrDefault(state => state.Id == item);
			if (owned == null || owned.Quantity <= 0)
			{
				return;
			}
			owned.Quantity--;
			SendAll(server, fighter.Account.Match, 136, new Writer().PutByte((byte)fighter.Id).PutByte((byte)item));
		}

		/// <summary>
		/// Op 138 (empty), the hero's skill: 138 to all (id, the hero's cell, no traps).
		/// </summary>
		[Opcode(138)]
		public static void Skill(Server server, Session session, Reader request)
		{
			Fighter fighter = Playing(session.Account);
			if (fighter == null)
			{
				return;
			}
			SendAll(server, fighter.Account.Match, 138, new Writer().PutByte((byte)fighter.Id).PutShort((short)fighter.Cell).PutByte(0));
		}

		/// <summary>
		/// A match for these players (mode 2 ranked, 3 friend room) on data/pvp.json's map; each gets
		/// its 109 with its own record first.
		/// </summary>
		public static void Start(Server server, int mode, List<RoomGuest> players)
		{
			JsonElement data = GameData.File("pvp");
			Match match = new Match();
			match.Mode = mode;
			match.Element = data.GetProperty("element").GetInt32();
			match.TimeLongGame = data.GetProperty("timeLongGame").GetInt32();
			List<int> cells = new List<int>();
			foreach (JsonElement row in data.GetProperty("map").EnumerateArray())
			{
				match.Width = row.GetArrayLength();
				cells.AddRange(row.EnumerateArray().Select(cell => cell.GetInt32()));
			}
			match.Map = cells.ToArray();
			match.Height = match.Map.Length / match.Width;
			match.Random = new Random(data.GetProperty("seed").GetInt32());
			JsonElement spawns = data.GetProperty("spawns");
			for (int i = 0; i < players.Count; i++)
			{
				Fighter fighter = NewFighter(players[i].Account, players[i].Equip, data);
				fighter.Id = i + 1;
				fighter.Spawn = spawns[i % spawns.GetArrayLength()].GetInt32();
				fighter.Cell = fighter.Spawn;
				fighter.X = (short)Math.Round((fighter.Spawn % match.Width * 0.4f - 3.2f) * 100);
				fighter.Y = (short)Math.Round((1.3f - fighter.Spawn / match.Width * 0.4f) * 100);
				match.Fighters.Add(fighter);
				players[i].Account.Match = match;
				players[i].Account.Queued = false;
			}
			server.Arena.Matches.Add(match);
			Console.WriteLine("[GameServer] match mode " + mode + ": " + string.Join(", ", match.Fighters.Select(f => f.Account.Name)));
			foreach (Fighter fighter in match.Fighters)
			{
				Writer info = new Writer().PutByte((byte)mode).PutByte((byte)match.Element).PutByte((byte)match.Width).PutByte((byte)match.Height);
				foreach (int cell in match.Map)
				{
					info.PutByte((byte)cell);
				}
				info.PutShort((short)match.TimeLongGame);
				Record(info, fighter);
				info.PutByte((byte)(match.Fighters.Count - 1));
				foreach (Fighter other in match.Fighters.Where(other => other != fighter))
				{
					Record(info, other);
				}
				Send(server, fighter, 109, info);
			}
		}

		/// <summary>
		/// The player's hero is up in the match scene (op 111). When all are, or have left, 112
		/// (empty) to all and the clock starts.
		/// </summary>
		public static void Loaded(Server server, Account account)
		{
			Match match = account.Match;
			if (match == null || match.Started)
			{
				return;
			}
			match.Fighters.First(fighter => fighter.Account == account).Loaded = true;
			if (match.Fighters.All(fighter => fighter.Loaded || fighter.Left))
			{
				match.Started = true;
				match.EndsAt = DateTime.UtcNow.AddSeconds(match.TimeLongGame);
				SendAll(server, match, 112, new Writer());
			}
		}

		/// <summary>
		/// Run by the arena's timer: the bombs whose fuse has burnt explode; at the end of the time
		/// the heroes still alive draw.
		/// </summary>
		public static void Tick(Server server, Match match)
		{
			if (!match.Started || match.Over)
			{
				return;
			}
			Explode(server, match);
			if (!match.Over && DateTime.UtcNow >= match.EndsAt)
			{
				End(server, match, null);
			}
		}

		/// <summary>
		/// The player leaves the match (102, tellLeaver: it gets 147 with its penalty) or its
		/// connection is gone; the others get 113 (its id, reason 1 quit or 2 lost connection), and
		/// when one is left it wins (108).
		/// </summary>
		public static void Leave(Server server, Account account, bool tellLeaver)
		{
			Match match = account.Match;
			Fighter fighter = match.Fighters.First(f => f.Account == account);
			account.Match = null;
			if (match.Over)
			{
				return;
			}
			fighter.Left = true;
			fighter.Alive = false;
			Writer penalty = new Writer().PutByte((byte)match.Mode);
			if (match.Mode != FRIENDS)
			{
				Reward(penalty, fighter, Rewards("leave"), match);
			}
			if (match.Mode != FRIENDS)
			{
				Count(fighter, true, match);
			}
			if (tellLeaver)
			{
				server.Push(account.Session, 147, penalty);
			}
			SendAll(server, match, 113, new Writer().PutByte((byte)fighter.Id).PutByte((byte)(tellLeaver ? 1 : 2)));
			List<Fighter> staying = match.Fighters.Where(f => !f.Left).ToList();
			if (staying.Count <= 1)
			{
				End(server, match, staying.FirstOrDefault());
			}
		}

		/// <summary>
		/// Every bomb whose time has come explodes, with the bombs its blast reaches: along the four
		/// directions up to the owner's range, stopped by walls, a brick stopping it and breaking
		/// (maybe dropping an item). 134 to all: the bombs, the heroes hit with their new hp, the
		/// bricks broken, the items dropped, the items burnt; then 146 with the dead.
		/// </summary>
		private static void Explode(Server server, Match match)
		{
			DateTime now = DateTime.UtcNow;
			List<BombState> pending = match.Bombs.Where(bomb => bomb.At <= now).ToList();
			if (pending.Count == 0)
			{
				return;
			}
			JsonElement data = GameData.File("pvp");
			List<BombState> exploded = new List<BombState>();
			Dictionary<int, BombState> blast = new Dictionary<int, BombState>();
			List<int> bricks = new List<int>();
			while (pending.Count > 0)
			{
				BombState bomb = pending[0];
				pending.RemoveAt(0);
				if (exploded.Contains(bomb))
				{
					continue;
				}
				exploded.Add(bomb);
				match.Bombs.Remove(bomb);
				blast[bomb.Cell] = bomb;
				foreach (int[] direction in directions)
				{
					int row = bomb.Cell / match.Width;
					int column = bomb.Cell % match.Width;
					for (int step = 0; step < bomb.Owner.Range; step++)
					{
						row += direction[0];
						column += direction[1];
						if (row < 0 || row >= match.Height || column < 0 || column >= match.Width)
						{
							break;
						}
						int cell = row * match.Width + column;
						int code = match.Map[cell];
						if (code == 4 || code == 5)
						{
							if (!bricks.Contains(cell))
							{
								bricks.Add(cell);
							}
							break;
						}
						if (code != 0 && (code < 38 || code > 43))
						{
							break;
						}
						blast[cell] = bomb;
						pending.AddRange(match.Bombs.Where(other => other.Cell == cell));
					}
				}
			}
			List<int> burnt = blast.Keys.Where(cell => match.Items.Remove(cell)).ToList();
			List<int[]> drops = new List<int[]>();
			JsonElement types = data.GetProperty("dropTypes");
			foreach (int cell in bricks)
			{
				match.Map[cell] = 0;
				if (match.Random.Next(100) < data.GetProperty("dropChance").GetInt32())
				{
					int type = types[match.Random.Next(types.GetArrayLength())].GetInt32();
					match.Items[cell] = type;
					drops.Add(new[] { type, cell });
				}
			}
			List<Fighter> hit = new List<Fighter>();
			List<Fighter> dead = new List<Fighter>();
			foreach (Fighter fighter in match.Fighters.Where(f => f.Alive))
			{
				BombState bomb;
				if (blast.TryGetValue(fighter.Cell, out bomb))
				{
					fighter.Hp = Math.Max(0, fighter.Hp - bomb.Owner.Damage);
					hit.Add(fighter);
					if (fighter.Hp == 0)
					{
						fighter.Alive = false;
						dead.Add(fighter);
						if (bomb.Owner != fighter)
						{
							bomb.Owner.Kills++;
						}
					}
				}
			}
			Writer message = new Writer().PutByte((byte)exploded.Count);
			foreach (BombState bomb in exploded)
			{
				message.PutByte((byte)bomb.Id).PutShort((short)bomb.Cell).PutByte((byte)bomb.Owner.Range).PutByte((byte)bomb.Owner.Equip.Effect);
			}
			message.PutByte((byte)hit.Count);
			foreach (Fighter fighter in hit)
			{
				message.PutByte((byte)fighter.Id).PutShort((short)fighter.Hp);
			}
			message.PutByte((byte)bricks.Count);
			foreach (int cell in bricks)
			{
				message.PutShort((short)cell);
			}
			message.PutByte((byte)drops.Count);
			foreach (int[] drop in drops)
			{
				message.PutByte((byte)drop[0]).PutShort((short)drop[1]);
			}
			message.PutByte((byte)burnt.Count);
			foreach (int cell in burnt)
			{
				message.PutShort((short)cell);
			}
			message.PutByte(0);
			SendAll(server, match, 134, message);
			if (dead.Count > 0)
			{
				Writer deaths = new Writer().PutByte((byte)dead.Count);
				foreach (Fighter fighter in dead)
				{
					deaths.PutByte((byte)fighter.Id);
				}
				SendAll(server, match, 146, deaths);
				List<Fighter> alive = match.Fighters.Where(f => f.Alive).ToList();
				if (alive.Count <= 1)
				{
					End(server, match, alive.FirstOrDefault());
				}
			}
		}

		/// <summary>
		/// The end: 108 to every player still in the match (mode, winner id or 0 for a draw, the
		/// drawers, the others' mmr; in a ranked match its rewards from data/pvp.json, given now).
		/// </summary>
		private static void End(Server server, Match match, Fighter winner)
		{
			// A send that fails closes its session, and the leave it causes may end the match first.
			if (match.Over)
			{
				return;
			}
			match.Over = true;
			server.Arena.Matches.Remove(match);
			List<Fighter> players = match.Fighters.Where(f => !f.Left).ToList();
			List<Fighter> drawers = winner == null ? players.Where(f => f.Alive || match.Fighters.All(g => !g.Alive)).ToList() : new List<Fighter>();
			Dictionary<Fighter, Writer> rewards = new Dictionary<Fighter, Writer>();
			foreach (Fighter fighter in players)
			{
				Writer reward = new Writer();
				if (match.Mode != FRIENDS)
				{
					string result = fighter == winner ? "win" : drawers.Contains(fighter) ? "draw" : "lose";
					Reward(reward, fighter, Rewards(result), match);
				}
				rewards[fighter] = reward;
				Count(fighter, match.Mode == FRIENDS, match);
			}
			Console.WriteLine("[GameServer] match over: " + (winner == null ? "draw" : winner.Account.Name + " wins"));
			foreach (Fighter fighter in players)
			{
				Writer end = new Writer().PutByte((byte)match.Mode).PutByte((byte)(winner == null ? 0 : winner.Id));
				end.PutByte((byte)drawers.Count);
				foreach (Fighter drawer in drawers)
				{
					end.PutByte((byte)drawer.Id);
				}
				end.PutByte((byte)(match.Fighters.Count - 1));
				foreach (Fighter other in match.Fighters.Where(other => other != fighter))
				{
					end.PutByte((byte)other.Id).PutInt(other.Account.Mmr);
				}
				end.PutBytes(rewards[fighter].ToArray());
				Send(server, fighter, 108, end);
				if (fighter.Account.Match == match)
				{
					fighter.Account.Match = null;
				}
			}
		}

		/// <summary>
		/// Gives a reward of data/pvp.json's "rewards" and writes it as 108 and 147 carry it: coin,
		/// diamond, exp, mmr i16, no items, crown, kills, rivals.
		/// </summary>
		private static void Reward(Writer writer, Fighter fighter, JsonElement reward, Match match)
		{
			Account account = fighter.Account;
			int mmr = Math.Max(-account.Mmr, reward.GetProperty("mmr").GetInt32());
			int crown = reward.GetProperty("crown").GetInt32();
			account.Coin += reward.GetProperty("coin").GetInt32();
			account.Diamond += reward.GetProperty("diamond").GetInt32();
			Products.AddExperience(account, reward.GetProperty("exp").GetInt32());
			account.Mmr += mmr;
			account.WinChestScore = Math.Min(account.WinChestMaxScore, account.WinChestScore + crown);
			writer.PutShort((short)reward.GetProperty("coin").GetInt32()).PutShort((short)reward.GetProperty("diamond").GetInt32());
			writer.PutShort((short)reward.GetProperty("exp").GetInt32()).PutShort((short)mmr);
			writer.PutByte(0).PutByte((byte)crown).PutByte((byte)fighter.Kills).PutByte((byte)(match.Fighters.Count - 1));
		}

		/// <summary>
		/// What the client counts on 108 and 147: statistic 5 and mission 1 (played) where it does,
		/// kills (statistic 27) and rivals (42).
		/// </summary>
		private static void Count(Fighter fighter, bool played, Match match)
		{
			if (played)
			{
				Products.Statistic(fighter.Account, 5, 1);
				Products.Mission(fighter.Account, 1, 1);
			}
			Products.Statistic(fighter.Account, 27, fighter.Kills);
			Products.Statistic(fighter.Account, 42, match.Fighters.Count - 1);
		}

		private static JsonElement Rewards(string result)
		{
			return GameData.File("pvp").GetProperty("rewards").GetProperty(result);
		}

		/// <summary>
		/// A player's record in 109 (InfoPVP): id, user id, name, avatar, flag, hero, level, star,
		/// gender and element only for hero 1, bomb style, effect, skin, items, power-ups, spawn cell.
		/// </summary>
		private static void Record(Writer writer, Fighter fighter)
		{
			Account account = fighter.Account;
			Equip equip = fighter.Equip;
			writer.PutByte((byte)fighter.Id).PutLong(account.UserId).PutString(account.Name, true);
			writer.PutByte((byte)account.AvatarId).PutByte((byte)account.FlagId);
			writer.PutByte((byte)equip.Hero).PutByte((byte)fighter.Level).PutByte((byte)fighter.Star);
			if (equip.Hero == 1)
			{
				writer.PutByte((byte)fighter.Gender).PutByte((byte)fighter.Element);
			}
			writer.PutByte((byte)equip.Bomb).PutByte((byte)equip.Effect).PutByte((byte)equip.Skin);
			writer.PutByte((byte)equip.Items.Count);
			foreach (int item in equip.Items)
			{
				writer.PutByte((byte)item);
			}
			writer.PutByte((byte)equip.PowerUps.Count);
			foreach (int powerUp in equip.PowerUps)
			{
				writer.PutByte((byte)powerUp);
			}
			writer.PutShort((short)fighter.Spawn);
		}

		/// <summary>
		/// A fighter with the stats of its hero (heroes.json at the hero's level and star): hp and
		/// damage with their upgrades, bomb range and count, fuse; data/pvp.json's defaultHero when
		/// the hero is not in the data.
		/// </summary>
		private static Fighter NewFighter(Account account, Equip equip, JsonElement data)
		{
			Fighter fighter = new Fighter { Account = account, Equip = equip, Level = 1, Star = 1 };
			HeroState owned = account.Heroes.FirstOrDefault(hero => hero.Id == equip.Hero);
			if (owned != null)
			{
				fighter.Level = owned.Level;
				fighter.Star = owned.Star;
				fighter.Gender = owned.Gender;
				fighter.Element = owned.Element;
			}
			JsonElement stats = data.GetProperty("defaultHero");
			fighter.Hp = stats.GetProperty("hp").GetInt32();
			fighter.Damage = stats.GetProperty("damage").GetInt32();
			fighter.Range = stats.GetProperty("range").GetInt32();
			fighter.MaxBombs = stats.GetProperty("bombs").GetInt32();
			fighter.Fuse = stats.GetProperty("fuse").GetSingle();
			foreach (JsonElement hero in GameData.File("heroes").GetProperty("data").GetProperty("heroes:obj[u8]").EnumerateArray())
			{
				if (hero.GetProperty("id:u8").GetInt32() == equip.Hero)
				{
					int star = fighter.Star - 1;
					// The hero's hp and damage at his star, as the client's CharacterInfo reads them.
					fighter.Hp = At(hero, "hp_upgrade:i16[]", star);
					fighter.Damage = At(hero, "dmg_upgrade:i16[]", star);
					fighter.Range = At(hero, "bomb_radius_default:u8[]", star);
					fighter.MaxBombs = At(hero, "bomb_quantity_default:u8[]", star);
					fighter.Fuse = At(hero, "bomb_delay:u8[]", star);
				}
			}
			return fighter;
		}

		private static int At(JsonElement hero, string list, int index)
		{
			JsonElement values = hero.GetProperty(list);
			return values[Math.Max(0, Math.Min(index, values.GetArrayLength() - 1))].GetInt32();
		}

		/// <summary>
		/// An eaten item: 2 one more bomb, 3 one more range; speed, freeze, shield and coin change
		/// nothing the server computes.
		/// </summary>
		private static void Eat(Fighter fighter, int type)
		{
			if (type == 2)
			{
				fighter.MaxBombs++;
			}
			else if (type == 3)
			{
				fighter.Range++;
			}
		}

		/// <summary>
		/// The player's fighter while its match runs and it is alive, else null.
		/// </summary>
		private static Fighter Playing(Account account)
		{
			if (account == null || account.Match == null || !account.Match.Started || account.Match.Over)
			{
				return null;
			}
			return account.Match.Fighters.FirstOrDefault(fighter => fighter.Account == account && fighter.Alive);
		}

		/// <summary>
		/// A bomb id from 1 to 255 not used by a live bomb (the client keys its bombs by it; 0 is none).
		/// </summary>
		private static int NextBombId(Match match)
		{
			do
			{
				match.LastBombId = match.LastBombId % 255 + 1;
			}
			while (match.Bombs.Any(bomb => bomb.Id == match.LastBombId));
			return match.LastBombId;
		}

		private static void SendAll(Server server, Match match, byte op, Writer payload)
		{
			foreach (Fighter fighter in match.Fighters)
			{
				Send(server, fighter, op, payload);
			}
		}

		/// <summary>
		/// To a player still in the match and connected.
		/// </summary>
		private static void Send(Server server, Fighter fighter, byte op, Writer payload)
		{
			if (!fighter.Left && fighter.Account.Session != null)
			{
				server.Push(fighter.Account.Session, op, payload);
			}
		}
	}
}
