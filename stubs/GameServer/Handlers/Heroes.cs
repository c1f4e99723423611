// Stand-in for the game's server: heroes and cards. Op 10 unlocks a hero or raises its star, op 11 raises its level, op 12 combines power-up cards into the next tier; cards and coins from data/heroes.json and data/shop.json. Each answers a return code (0 done, 1 not allowed, 2 too few cards or coins).
using System.Text.Json;

namespace GameServer.Handlers
{
	public static class Heroes
	{
		private const int HERO_CARD_GROUP = 9;

		private const int POWER_UP_GROUP = 10;

		private static JsonElement? Data(int heroId)
		{
			foreach (JsonElement hero in GameData.File("heroes").GetProperty("data").GetProperty("heroes:obj[u8]").EnumerateArray())
			{
				if (hero.GetProperty("id:u8").GetInt32() == heroId)
				{
					return hero;
				}
			}
			return null;
		}

		/// <summary>
		/// The star a hero reaches costs card_require_upgrade[star] of its hero cards and
		/// gold_require_upgrade_star[star] coins, star being the current one (Profile.GetCardHeroUnlock,
		/// UpgradeHero.InfoHeroUprade); unlocking (star 0) costs the cards only.
		/// </summary>
		[Opcode(10)]
		public static void UpgradeStar(Server server, Session session, Reader request)
		{
			int heroId = request.GetByte();
			server.Push(session, 10, new Writer().PutByte((byte)UpgradeStar(session.Account, heroId)));
		}

		private static int UpgradeStar(Account account, int heroId)
		{
			JsonElement? data = Data(heroId);
			Product card = Products.All().Find(p => p.Group == HERO_CARD_GROUP && p.Get("heroId") == heroId);
			if (account == null || data == null || card == null)
			{
				return 1;
			}
			HeroState hero = account.Heroes.Find(h => h.Id == heroId);
			int star = hero == null ? 0 : hero.Star;
			int starMax = GameData.File("heroes").GetProperty("data").GetProperty("starMax:u8").GetInt32();
			if (star >= starMax)
			{
				return 1;
			}
			int cards = data.Value.GetProperty("card_require_upgrade:i32[]")[star].GetInt32();
			int gold = hero == null ? 0 : data.Value.GetProperty("gold_require_upgrade_star:i32[]")[star].GetInt32();
			if (Products.Quantity(account, card.Id) < cards || account.Coin < gold)
			{
				return 2;
			}
			Products.AddItem(account, card.Id, -cards);
			account.Coin -= gold;
			if (hero == null)
			{
				account.Heroes.Add(new HeroState { Id = heroId, Level = 1, Star = 1 });
				Products.Statistic(account, 20, 1);
			}
			else
			{
				hero.Star++;
			}
			return 0;
		}

		/// <summary>
		/// The next level costs gold_require_upgrade_level[level] coins, up to levelMax.
		/// </summary>
		[Opcode(11)]
		public static void UpgradeLevel(Server server, Session session, Reader request)
		{
			int heroId = request.GetByte();
			Account account = session.Account;
			JsonElement? data = Data(heroId);
			HeroState hero = account == null ? null : account.Heroes.Find(h => h.Id == heroId);
			int levelMax = GameData.File("heroes").GetProperty("data").GetProperty("levelMax:u8").GetInt32();
			int code = 1;
			if (hero != null && data != null && hero.Level < levelMax)
			{
				int gold = data.Value.GetProperty("gold_require_upgrade_level:i32[]")[hero.Level].GetInt32();
				code = 2;
				if (account.Coin >= gold)
				{
					account.Coin -= gold;
					hero.Level++;
					code = 0;
				}
			}
			server.Push(session, 11, new Writer().PutByte((byte)code));
		}

		/// <summary>
		/// requireCard cards of a power-up card and requireGold coins make one card of the next
		/// tier, id + 1 (PowerUpCardController.CombineSuccess).
		/// </summary>
		[Opcode(12)]
		public static void CombinePowerUpCard(Server server, Session session, Reader request)
		{
			int cardId = request.GetByte();
			Account account = session.Account;
			Product card = Products.Find(cardId);
			Product next = Products.Find(cardId + 1);
			int code = 1;
			if (account != null && card != null && next != null && card.Group == POWER_UP_GROUP && next.Group == POWER_UP_GROUP && card.Get("requireCard") > 0)
			{
				int cards = card.Get("requireCard");
				int gold = card.Get("requireGold");
				code = 2;
				if (Products.Quantity(account, cardId) >= cards && account.Coin >= gold)
				{
					Products.AddItem(account, cardId, -cards);
					account.Coin -= gold;
					Products.AddItem(account, cardId + 1, 1);
					code = 0;
				}
			}
			server.Push(session, 12, new Writer().PutByte((byte)code));
		}
	}
}
