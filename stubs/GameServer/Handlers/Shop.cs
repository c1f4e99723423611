// Stand-in for the game's server: the shop. Op 20 buys a product with coins or diamonds (an item, a skin, a bomb style or effect, a coin pack), op 21 sells one back, op 24 buys and opens a chest; prices, level and ownership from data/shop.json and the events' offers.
using System;
using System.Collections.Generic;

namespace GameServer.Handlers
{
	public static class Shop
	{
		private const int COIN = 1;

		private const int DIAMOND = 2;

		/// <summary>
		/// BuyProductInbound: code and product id; on code 0 the player's coins and diamonds (i32).
		/// Code 1: no such product for sale, already owned, level too low or an offer used up;
		/// code 2: not enough coins or diamonds.
		/// </summary>
		[Opcode(20)]
		public static void Buy(Server server, Session session, Reader request)
		{
			int productId = request.GetByte();
			int typeMoney = request.GetByte();
			Writer reply = new Writer();
			int code = Buy(session.Account, productId, typeMoney);
			reply.PutByte((byte)code).PutByte((byte)productId);
			if (code == 0)
			{
				reply.PutInt(session.Account.Coin).PutInt(session.Account.Diamond);
			}
			server.Push(session, 20, reply);
		}

		private static int Buy(Account account, int productId, int typeMoney)
		{
			Product product = Products.Find(productId);
			if (account == null || product == null || product.Group < 2 || product.Group > 6)
			{
				return 1;
			}
			Offer offer = Events.Find(productId, false);
			if ((offer != null && offer.IsMax(account)) || product.Get("requirement") > account.Level)
			{
				return 1;
			}
			bool owned = product.Group != 3 && product.Group != 6 && Products.Quantity(account, productId) > 0;
			if (owned)
			{
				return 1;
			}
			// A coin pack is paid in diamonds; the others in the currency asked for.
			int money = product.Group == 6 ? DIAMOND : typeMoney;
			int price = product.Get(money == COIN ? "coin" : "diamond");
			if (price <= 0 || (money != COIN && money != DIAMOND))
			{
				return 1;
			}
			if (offer != null)
			{
				price = offer.Price(price);
			}
			if ((money == COIN ? account.Coin : account.Diamond) < price)
			{
				return 2;
			}
			if (money == COIN)
			{
				account.Coin -= price;
			}
			else
			{
				account.Diamond -= price;
			}
			if (product.Group == 6)
			{
				int coin = product.Get("coin");
				account.Coin += offer != null ? offer.Quantity(coin) : coin;
			}
			else
			{
				int quantity = product.Group == 3 ? Math.Max(1, product.Get("quantity")) : 1;
				Products.AddItem(account, productId, offer != null ? offer.Quantity(quantity) : quantity);
			}
			Events.Count(account, offer);
			Products.Mission(account, 10, 1);
			return 0;
		}

		/// <summary>
		/// SellProductInbound: code and product id. An owned item goes back for part of its coin
		/// price (data/config.json's lobby.sellPercent).
		/// </summary>
		[Opcode(21)]
		public static void Sell(Server server, Session session, Reader request)
		{
			int productId = request.GetByte();
			int quantity = request.GetByte();
			Account account = session.Account;
			Product product = Products.Find(productId);
			int code = 1;
			if (account != null && product != null && quantity > 0 && Products.Quantity(account, productId) >= quantity)
			{
				Products.AddItem(account, productId, -quantity);
				account.Coin += product.Get("coin") * Products.Lobby("sellPercent") / 100 * quantity;
				code = 0;
			}
			server.Push(session, 21, new Writer().PutByte((byte)code).PutByte((byte)productId));
		}

		/// <summary>
		/// OpenChessInbound: code; on code 0 the rewards. A shop chest (group 1) or a chest event
		/// (group 14) is paid in coins if it has a coin price, else in diamonds, and opened at once;
		/// a bought chest counts as statistic 19, as ChestController.BuySucces counts it.
		/// </summary>
		[Opcode(24)]
		public static void OpenChest(Server server, Session session, Reader request)
		{
			int chestId = request.GetByte();
			Account account = session.Account;
			Product chest = Products.Find(chestId);
			Writer reply = new Writer();
			if (account == null || chest == null || (chest.Group != 1 && chest.Group != 14) || chest.Get("requirement") > account.Level)
			{
				server.Push(session, 24, reply.PutByte(1));
				return;
			}
			Offer offer = Events.Find(chestId, false);
			bool coin = chest.Get("coin") > 0;
			int price = chest.Get(coin ? "coin" : "diamond");
			if (offer != null)
			{
				price = offer.Price(price);
			}
			if ((offer != null && offer.IsMax(account)) || (coin ? account.Coin : account.Diamond) < price)
			{
				server.Push(session, 24, reply.PutByte(2));
				return;
			}
			if (coin)
			{
				account.Coin -= price;
			}
			else
			{
				account.Diamond -= price;
			}
			Events.Count(account, offer);
			Products.Statistic(account, 19, 1);
			List<Reward> rewards;
			if (chest.Group == 1)
			{
				rewards = Products.OpenChest(account,
					new[] { chest.Get("min_hero_card"), chest.Get("max_hero_card") },
					new[] { new[] { chest.Get("min_powerupcard1"), chest.Get("max_powerupcard1") }, new[] { chest.Get("min_powerupcard2"), chest.Get("max_powerupcard2") }, new[] { chest.Get("min_powerupcard3"), chest.Get("max_powerupcard3") } },
					new[] { chest.Get("min_coin"), chest.Get("max_coin") });
			}
			else
			{
				rewards = Products.OpenChest(account,
					new[] { chest.Get("min_hero_card"), chest.Get("max_hero_card") },
					new[] { new[] { 0, 0 }, new[] { 0, 0 }, new[] { 0, 0 } },
					new[] { 0, 0 });
			}
			reply.PutByte(0);
			Products.WriteAll(rewards, reply);
			server.Push(session, 24, reply);
		}
	}
}
