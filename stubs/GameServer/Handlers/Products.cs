// Stand-in for the game's server: what the lobby handlers share. The products of data/shop.json and data/chestevents.json by id with their shop group, rewards given to a player and written as RewardServer, and the cards a chest holds.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer.Handlers
{
	/// <summary>
	/// A shop product: its group (ShopConfig's ID_GROUP_*) and its fields as in the data file.
	/// </summary>
	public class Product
	{
		public int Id;
		public int Group;
		public JsonElement Fields;

		public int Get(string name)
		{
			foreach (JsonProperty field in Fields.EnumerateObject())
			{
				int colon = field.Name.LastIndexOf(':');
				if (colon > 0 && field.Name.Substring(0, colon) == name && field.Value.ValueKind == JsonValueKind.Number)
				{
					return field.Value.GetInt32();
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// A reward (RewardServer): type 1 coin, 2 diamond, 3 item (a product id), 4 experience.
	/// </summary>
	public class Reward
	{
		public int Type;
		public int Id;
		public int Quantity;
	}

	public static class Products
	{
		/// <summary>
		/// The groups of shop.json in the order of its data, then the chest events (group 14).
		/// </summary>
		private static readonly int[] groups = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };

		private static readonly Random random = new Random(8);

		public static List<Product> All()
		{
			List<Product> all = new List<Product>();
			int index = 0;
			foreach (JsonProperty list in GameData.File("shop").GetProperty("data").EnumerateObject())
			{
				Add(all, list.Value, groups[index++]);
			}
			foreach (JsonProperty list in GameData.File("chestevents").EnumerateObject())
			{
				if (list.Value.ValueKind == JsonValueKind.Array)
				{
					Add(all, list.Value, 14);
				}
			}
			return all;
		}

		private static void Add(List<Product> all, JsonElement list, int group)
		{
			foreach (JsonElement fields in list.EnumerateArray())
			{
				Product product = new Product { Group = group, Fields = fields };
				product.Id = product.Get("_id");
				all.Add(product);
			}
		}

		public static Product Find(int id)
		{
			return All().Find(p => p.Id == id);
		}

		public static int Quantity(Account account, int id)
		{
			ItemState item = account.Items.Find(i => i.Id == id);
			return item == null ? 0 : item.Quantity;
		}

		public static void AddItem(Account account, int id, int quantity)
		{
			ItemState item = account.Items.Find(i => i.Id == id);
			if (item == null)
			{
				item = new ItemState { Id = id };
				account.Items.Add(item);
			}
			item.Quantity += quantity;
		}

		public static void Give(Account account, Reward reward)
		{
			switch (reward.Type)
			{
				case 1:
					account.Coin += reward.Quantity;
					break;
				case 2:
					account.Diamond += reward.Quantity;
					break;
				case 3:
					AddItem(account, reward.Id, reward.Quantity);
					break;
				case 4:
					AddExperience(account, reward.Quantity);
					break;
			}
		}

		/// <summary>
		/// Experience, and the levels it reaches by data/levels.json; the experience kept is the
		/// progress within the current level, as Profile.AddExp counts it.
		/// </summary>
		public static void AddExperience(Account account, int experience)
		{
			account.Experience += experience;
			JsonElement needs = GameData.File("levels").GetProperty("data").GetProperty("exp:i32[u8]");
			while (account.Level <= needs.GetArrayLength() && account.Experience >= needs[account.Level - 1].GetInt32())
			{
				account.Experience -= needs[account.Level - 1].GetInt32();
				account.Level++;
			}
		}

		public static Reward Read(JsonElement reward)
		{
			return new Reward { Type = reward.GetProperty("type:u8").GetInt32(), Id = reward.GetProperty("id:u8").GetInt32(), Quantity = reward.GetProperty("quantity:i32").GetInt32() };
		}

		public static void Write(Reward reward, Writer writer)
		{
			writer.PutByte((byte)reward.Type).PutByte((byte)reward.Id).PutInt(reward.Quantity);
		}

		/// <summary>
		/// A u8 count, then each RewardServer.
		/// </summary>
		public static void WriteAll(List<Reward> rewards, Writer writer)
		{
			writer.PutByte((byte)rewards.Count);
			foreach (Reward reward in rewards)
			{
				Write(reward, writer);
			}
		}

		public static int Between(int min, int max)
		{
			return max <= min ? min : random.Next(min, max + 1);
		}

		/// <summary>
		/// A chest's cards and coins: hero cards of one random hero, power-up cards of tier 1, 2
		/// and 3 (each of a random kind), and coins, each count drawn from its range; rewards of
		/// count 0 are left out. The rewards are given to the player.
		/// </summary>
		public static List<Reward> OpenChest(Account account, int[] heroCards, int[][] powerUps, int[] coin)
		{
			List<Reward> rewards = new List<Reward>();
			List<Product> all = All();
			List<Product> heroes = all.FindAll(p => p.Group == 9);
			AddCards(rewards, heroes, Between(heroCards[0], heroCards[1]));
			for (int tier = 1; tier <= 3; tier++)
			{
				List<Product> cards = all.FindAll(p => p.Group == 10 && p.Get("upgrade") == tier);
				AddCards(rewards, cards, Between(powerUps[tier - 1][0], powerUps[tier - 1][1]));
			}
			int coins = Between(coin[0], coin[1]);
			if (coins > 0)
			{
				rewards.Add(new Reward { Type = 1, Quantity = coins });
			}
			foreach (Reward reward in rewards)
			{
				Give(account, reward);
			}
			return rewards;
		}

		private static void AddCards(List<Reward> rewards, List<Product> cards, int count)
		{
			if (count > 0 && cards.Count > 0)
			{
				rewards.Add(new Reward { Type = 3, Id = cards[random.Next(cards.Count)].Id, Quantity = count });
			}
		}

		/// <summary>
		/// The cards and coins of a free or win chest (DataFreeChestInbound's ranges).
		/// </summary>
		public static List<Reward> OpenChest(Account account, JsonElement chest)
		{
			Func<string, int> get = name => chest.GetProperty(name + ":i16").GetInt32();
			return OpenChest(account,
				new[] { get("minHeroCard"), get("maxHeroCard") },
				new[] { new[] { get("minPowerUpCardCommon"), get("maxPowerUpCardCommon") }, new[] { get("minPowerUpCardRare"), get("maxPowerUpCardRare") }, new[] { get("minPowerUpCardMythical"), get("maxPowerUpCardMythical") } },
				new[] { get("minGold"), get("maxGold") });
		}

		/// <summary>
		/// What the client counts itself (Profile.UpdateMission, UpdateStatistic), counted here too
		/// for the actions these handlers answer.
		/// </summary>
		public static void Mission(Account account, int id, int quantity)
		{
			int progress;
			account.MissionProgress.TryGetValue(id, out progress);
			account.MissionProgress[id] = progress + quantity;
		}

		public static void Statistic(Account account, int id, int quantity)
		{
			int value;
			account.Statistics.TryGetValue(id, out value);
			account.Statistics[id] = value + quantity;
		}

		public static int Lobby(string name)
		{
			return GameData.File("config").GetProperty("lobby").GetProperty(name).GetInt32();
		}
	}
}
