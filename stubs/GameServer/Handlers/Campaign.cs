// Stand-in for the game's server: a campaign level's end. Op 31 takes the result and answers its rewards and a won level's gifts (the same answer again for a resent msgId), op 33 charges a revive in diamonds.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer.Handlers
{
	public static class Campaign
	{
		private const int ITEM_GROUP = 3;

		/// <summary>
		/// CampaignCompleteOutbound in; DailyGiftInbound out: code, then the rewards (coins and
		/// experience per star of data/config.json's lobby rules for a won level, then the level's
		/// gifts of data/campaign.json, which the win screen's chest shows). The items used
		/// leave the inventory, the level keeps its best stars, and the player's missions and
		/// statistics count as Campaign/SceneCampaignManager's UpdateMissionCampaign counts them.
		/// </summary>
		[Opcode(31)]
		public static void Complete(Server server, Session session, Reader request)
		{
			int msgId = request.GetInt();
			int levelId = request.GetShort();
			int star = request.GetByte();
			int usedItemNum = request.GetShort();
			List<int> items = new List<int>();
			for (int count = request.GetByte(); count > 0; count--)
			{
				items.Add(request.GetByte());
			}
			int usedSkillNum = request.GetShort();
			int collectedItemNum = request.GetShort();
			request.GetShort();
			request.GetShort();
			int destroyedFortressNum = request.GetShort();
			request.GetBool();
			Account account = session.Account;
			if (account == null)
			{
				server.Push(session, 31, new Writer().PutByte(1));
				return;
			}
			byte[] answered;
			if (!account.CampaignResults.TryGetValue(msgId, out answered))
			{
				answered = Apply(account, levelId, star, usedItemNum, items, usedSkillNum, collectedItemNum, destroyedFortressNum);
				account.CampaignResults[msgId] = answered;
			}
			server.Push(session, 31, new Writer().PutBytes(answered));
		}

		private static byte[] Apply(Account account, int levelId, int star, int usedItemNum, List<int> items, int usedSkillNum, int collectedItemNum, int destroyedFortressNum)
		{
			foreach (int id in items)
			{
				Product product = Products.Find(id);
				if (product != null && product.Group == ITEM_GROUP && Products.Quantity(account, id) > 0)
				{
					Products.AddItem(account, id, -1);
				}
			}
			List<Reward> rewards = new List<Reward>();
			Products.Mission(account, 14, usedSkillNum);
			Products.Mission(account, 15, usedItemNum);
			Products.Mission(account, 4, 1);
			if (star > 0)
			{
				CampaignState level = account.Campaign.Find(c => c.Id == levelId);
				if (level == null)
				{
					level = new CampaignState { Id = levelId };
					account.Campaign.Add(level);
					Products.Statistic(account, 1, 1);
				}
				if (star == 3 && level.Star < 3)
				{
					Products.Statistic(account, 2, 1);
				}
				level.Star = Math.Max(level.Star, star);
				rewards.Add(new Reward { Type = 1, Quantity = Products.Lobby("campaignCoinPerStar") * star });
				rewards.Add(new Reward { Type = 4, Quantity = Products.Lobby("campaignExpPerStar") * star });
				JsonElement gifts;
				if (GameData.File("campaign").GetProperty("gifts").TryGetProperty(levelId.ToString(), out gifts))
				{
					foreach (JsonElement gift in gifts.EnumerateArray())
					{
						rewards.Add(Products.Read(gift));
					}
				}
				rewards.ForEach(r => Products.Give(account, r));
				Products.Statistic(account, 15, rewards[0].Quantity);
			}
			Products.Statistic(account, 17, collectedItemNum);
			Products.Statistic(account, 10, destroyedFortressNum);
			Writer reply = new Writer().PutByte(0);
			Products.WriteAll(rewards, reply);
			return reply.ToArray();
		}

		/// <summary>
		/// The revive's number n (1 for the first): it costs lobby.reviveDiamond times 2^(n-1)
		/// diamonds, as RequestServer.OnReceiveRevive deducts. Code 1: too few diamonds.
		/// </summary>
		[Opcode(33)]
		public static void Revive(Server server, Session session, Reader request)
		{
			int number = request.GetByte();
			Account account = session.Account;
			int price = Products.Lobby("reviveDiamond") << Math.Max(0, number - 1);
			int code = 1;
			if (account != null && number > 0 && account.Diamond >= price)
			{
				account.Diamond -= price;
				code = 0;
			}
			server.Push(session, 33, new Writer().PutByte((byte)code));
		}
	}
}
