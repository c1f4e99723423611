// Stand-in for the game's server: the player's profile. Op 15 changes the flag, the avatar or the name (the first rename free, then diamonds), op 64 records a share; each answers a return code.
using System.Text.Json;

namespace GameServer.Handlers
{
	public static class ProfileUpdate
	{
		private const int FLAG = 0x1;

		private const int AVATAR = 0x2;

		private const int NAME = 0x4;

		/// <summary>
		/// UpdateProfile: mask, flag, avatar, name. A flag or avatar must be unlocked at the
		/// player's level (data/levels.json); a name has 3 to 12 characters and costs
		/// lobby.renameDiamond times 2^(renames-1) diamonds after the first (DataProfile.GetChangeNamePrice).
		/// Code 1: not allowed; code 2: too few diamonds.
		/// </summary>
		[Opcode(15)]
		public static void Update(Server server, Session session, Reader request)
		{
			int mask = request.GetByte();
			int flag = request.GetByte();
			int avatar = request.GetByte();
			string name = request.GetString(true);
			Account account = session.Account;
			int code = Check(account, mask, flag, avatar, name);
			if (code == 0)
			{
				if ((mask & FLAG) != 0)
				{
					account.FlagId = flag;
				}
				if ((mask & AVATAR) != 0)
				{
					account.AvatarId = avatar;
				}
				if ((mask & NAME) != 0)
				{
					account.Diamond -= RenamePrice(account);
					account.Name = name;
					account.RenameCount++;
				}
			}
			server.Push(session, 15, new Writer().PutByte((byte)code));
		}

		private static int Check(Account account, int mask, int flag, int avatar, string name)
		{
			if (account == null || mask == 0)
			{
				return 1;
			}
			JsonElement levels = GameData.File("levels").GetProperty("data");
			if (((mask & FLAG) != 0 && !Unlocked(levels.GetProperty("flags:obj[u8]"), flag, account.Level))
				|| ((mask & AVATAR) != 0 && !Unlocked(levels.GetProperty("avatars:obj[u8]"), avatar, account.Level)))
			{
				return 1;
			}
			if ((mask & NAME) != 0)
			{
				if (name == null || name.Length < 3 || name.Length > 12)
				{
					return 1;
				}
				if (account.Diamond < RenamePrice(account))
				{
					return 2;
				}
			}
			return 0;
		}

		private static bool Unlocked(JsonElement list, int id, int level)
		{
			foreach (JsonElement entry in list.EnumerateArray())
			{
				if (entry.GetProperty("id:u8").GetInt32() == id)
				{
					return entry.GetProperty("level:u8").GetInt32() <= level;
				}
			}
			return false;
		}

		private static int RenamePrice(Account account)
		{
			return account.RenameCount > 0 ? Products.Lobby("renameDiamond") << (account.RenameCount - 1) : 0;
		}

		/// <summary>
		/// SellProductOutbound reused: the share method (1, 2 or 3) and the friends invited. Counts
		/// the missions and statistics RequestServer.OnReceiveShareFacebook counts; code 0.
		/// </summary>
		[Opcode(64)]
		public static void Share(Server server, Session session, Reader request)
		{
			int method = request.GetByte();
			int quantity = request.GetByte();
			Account account = session.Account;
			int code = 1;
			if (account != null && method >= 1 && method <= 3)
			{
				if (method == 3)
				{
					Products.Mission(account, 13, quantity);
					Products.Statistic(account, 14, quantity);
				}
				else
				{
					Products.Mission(account, 11, 1);
					Products.Statistic(account, 11, 1);
				}
				code = 0;
			}
			server.Push(session, 64, new Writer().PutByte((byte)code));
		}
	}
}
