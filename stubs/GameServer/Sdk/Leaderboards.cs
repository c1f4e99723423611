// Stand-in for the studio's SDK web service: its leaderboards, the game's two boards read from the game server stand-in's players, any other board from what was posted.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer.Sdk
{
	public class Leaderboards
	{
		private readonly Server server;

		/// <summary>
		/// The board ids the game is given in its config (op 7): the PVP board ranks by mmr, the
		/// campaign board by the stars of every level played.
		/// </summary>
		private readonly string mmrBoard;

		private readonly string campaignBoard;

		/// <summary>
		/// Rows posted to a board (POST leaderboard), by board id and user id.
		/// </summary>
		private readonly Dictionary<string, Dictionary<long, Dictionary<string, object>>> posted = new Dictionary<string, Dictionary<long, Dictionary<string, object>>>();

		public Leaderboards(Server server)
		{
			this.server = server;
			JsonElement config = GameData.File("config").GetProperty("gameConfig");
			mmrBoard = config.GetProperty("mmrLeaderboardId:str").GetString();
			campaignBoard = config.GetProperty("campaignLeaderboardId:str").GetString();
		}

		/// <summary>
		/// The board's rows, best first, from offset; limit 0 = all. A player's own account row
		/// replaces what was posted for that player.
		/// </summary>
		public List<Dictionary<string, object>> Load(string board, int offset, int limit)
		{
			Dictionary<long, Dictionary<string, object>> rows = new Dictionary<long, Dictionary<string, object>>();
			lock (posted)
			{
				if (board != null && posted.ContainsKey(board))
				{
					rows = new Dictionary<long, Dictionary<string, object>>(posted[board]);
				}
			}
			if (board == mmrBoard || board == campaignBoard)
			{
				server.Locked(() =>
				{
					foreach (Account account in server.Accounts.All)
					{
						long value = board == mmrBoard ? account.Mmr : account.Campaign.Sum(level => level.Star);
						rows[account.UserId] = Row(account.UserId, account.Name, value, SdkServer.Country, new Dictionary<string, object> { { "avatar_id", account.AvatarId } });
					}
				});
			}
			IEnumerable<Dictionary<string, object>> ranked = rows.Values.OrderByDescending(row => (long)row["value"]).ThenBy(row => (long)row["user_id"]).Skip(offset);
			return (limit > 0 ? ranked.Take(limit) : ranked).ToList();
		}

		/// <summary>
		/// The body of LeaderboardRequest: {lb_ids, data: [{user_id, username, value, location, data}]}.
		/// </summary>
		public void Save(JsonElement request)
		{
			lock (posted)
			{
				foreach (JsonElement board in request.GetProperty("lb_ids").EnumerateArray())
				{
					if (!posted.ContainsKey(board.GetString()))
					{
						posted[board.GetString()] = new Dictionary<long, Dictionary<string, object>>();
					}
					foreach (JsonElement entry in request.GetProperty("data").EnumerateArray())
					{
						long userId = entry.GetProperty("user_id").GetInt64();
						posted[board.GetString()][userId] = Row(userId, entry.GetProperty("username").GetString(), entry.GetProperty("value").GetInt64(),
							entry.GetProperty("location").GetString(), entry.GetProperty("data").Clone());
					}
				}
			}
		}

		private static Dictionary<string, object> Row(long userId, string name, long value, string location, object data)
		{
			return new Dictionary<string, object> { { "user_id", userId }, { "username", name }, { "value", value }, { "location", location }, { "data", data } };
		}
	}
}
