// Stand-in for the game's server: PVE (ops 100, 110). The match against bots comes from data/pve.json; the result's rewards too, given once per msgId.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer.Handlers
{
	public static class Pve
	{
		/// <summary>
		/// Op 100, PVEOutbound (mode, hero, items, power-ups, bomb style, effect, skin): PVEInbound,
		/// the map, the player's spawn cell, the bots and the drop table of data/pve.json.
		/// </summary>
		[Opcode(100)]
		public static void Start(Server server, Session session, Reader request)
		{
			request.GetByte();
			Equip.Read(request);
			server.Push(session, 100, new Writer().PutBytes(GameData.Bytes(GameData.File("pve").GetProperty("reply"))));
		}

		/// <summary>
		/// Op 110, PVECompleteOutbound (mode, msgId, result 1 win 2 draw 3 lose, the statistics with
		/// the items used): PVECompleteInbound, the rewards of that result (coin, diamond, exp, mmr
		/// i16, items, win chest score), given to the player and the used items spent. A resend with
		/// the same msgId (after a reconnect) gets the same reply and gives nothing again.
		/// </summary>
		[Opcode(110)]
		public static void Complete(Server server, Session session, Reader request)
		{
			request.GetByte();
			int msgId = request.GetInt();
			int result = request.GetByte();
			// StatisticDataIngame: campaign id i16, star u8, coins, items collected, skills and items
			// used i16, map clear, bots, bosses, fortresses, kills i16; then the items used.
			request.GetShort();
			request.GetByte();
			for (int i = 0; i < 4; i++)
			{
				request.GetShort();
			}
			request.GetBool();
			for (int i = 0; i < 4; i++)
			{
				request.GetShort();
			}
			List<int> used = new List<int>();
			int count = request.GetByte();
			for (int i = 0; i < count; i++)
			{
				used.Add(request.GetByte());
			}
			Account account = session.Account;
			if (account == null)
			{
				return;
			}
			byte[] reply;
			if (!account.PveResults.TryGetValue(msgId, out reply))
			{
				reply = Reward(account, result, used);
				account.PveResults[msgId] = reply;
			}
			server.Push(session, 110, new Writer().PutBytes(reply));
		}

		private static byte[] Reward(Account account, int result, List<int> used)
		{
			JsonElement reward = GameData.File("pve").GetProperty("rewards").GetProperty(result.ToString());
			foreach (int id in used)
			{
				ItemState item = account.Items.FirstOrDefault(owned => owned.Id == id && owned.Quantity > 0);
				if (item != null)
				{
					item.Quantity--;
				}
			}
			int coin = reward.GetProperty("coin").GetInt32();
			int diamond = reward.GetProperty("diamond").GetInt32();
			int exp = reward.GetProperty("exp").GetInt32();
			int mmr = reward.GetProperty("mmr").GetInt32();
			int score = reward.GetProperty("winChestScore").GetInt32();
			account.Coin += coin;
			account.Diamond += diamond;
			Products.AddExperience(account, exp);
			account.Mmr += mmr;
			account.WinChestScore = System.Math.Min(account.WinChestMaxScore, account.WinChestScore + score);
			Writer writer = new Writer().PutShort((short)coin).PutShort((short)diamond).PutShort((short)exp).PutShort((short)mmr);
			JsonElement items = reward.GetProperty("items");
			writer.PutByte((byte)items.GetArrayLength());
			foreach (JsonElement gift in items.EnumerateArray())
			{
				int id = gift.GetProperty("id").GetInt32();
				int quantity = gift.GetProperty("quantity").GetInt32();
				ItemState item = account.Items.FirstOrDefault(owned => owned.Id == id);
				if (item == null)
				{
					item = new ItemState { Id = id };
					account.Items.Add(item);
				}
				item.Quantity += quantity;
				writer.PutByte((byte)id).PutByte((byte)quantity);
			}
			writer.PutByte((byte)score);
			return writer.ToArray();
		}
	}
}
