// Stand-in for the game's server: the lobby's free rewards. Op 13 daily gift, 35 free chest, 36 a video that shortens it, 37 win chest, 61 daily mission, 66 achievement, 70 spin, 75 road map video, 38 the video after a won campaign level; each from the player's timers and progress and the data files.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer.Handlers
{
	public static class Rewards
	{
		/// <summary>
		/// DailyGiftInbound: code (1 already taken today), then today's rewards of data/dailygift.json
		/// (day DailyLoginCount, 1 to 7).
		/// </summary>
		[Opcode(13)]
		public static void DailyGift(Server server, Session session, Reader request)
		{
			Account account = session.Account;
			JsonElement days = GameData.File("dailygift").GetProperty("data").GetProperty("days:obj[u8]");
			if (account == null || account.DailyGiftReceived || account.DailyLoginCount < 1 || account.DailyLoginCount > days.GetArrayLength())
			{
				server.Push(session, 13, new Writer().PutByte(1));
				return;
			}
			List<Reward> rewards = new List<Reward>();
			foreach (JsonElement reward in days[account.DailyLoginCount - 1].GetProperty("rewards:obj[u8]").EnumerateArray())
			{
				rewards.Add(Products.Read(reward));
			}
			rewards.ForEach(r => Products.Give(account, r));
			account.DailyGiftReceived = true;
			Writer reply = new Writer().PutByte(0);
			Products.WriteAll(rewards, reply);
			server.Push(session, 13, reply);
		}

		/// <summary>
		/// OpenChestFreeInbound: code (1 not ready), the next wait (i32 seconds), the videos left
		/// for it, the rewards.
		/// </summary>
		[Opcode(35)]
		public static void OpenFreeChest(Server server, Session session, Reader request)
		{
			Account account = session.Account;
			if (account == null || Account.SecondsUntil(account.FreeChestAt) > 0)
			{
				server.Push(session, 35, new Writer().PutByte(1));
				return;
			}
			List<Reward> rewards = Products.OpenChest(account, GameData.File("freechest").GetProperty("data"));
			account.FreeChestAt = DateTime.UtcNow.AddSeconds(Products.Lobby("freeChestSeconds"));
			account.FreeChestVideos = Products.Lobby("freeChestVideos");
			Writer reply = new Writer().PutByte(0).PutInt(Account.SecondsUntil(account.FreeChestAt)).PutByte((byte)account.FreeChestVideos);
			Products.WriteAll(rewards, reply);
			server.Push(session, 35, reply);
		}

		/// <summary>
		/// ViewAdsChestFreeInbound: code (1 nothing to shorten or no video left), the shortened wait,
		/// the videos left.
		/// </summary>
		[Opcode(36)]
		public static void FreeChestVideo(Server server, Session session, Reader request)
		{
			Account account = session.Account;
			if (account == null || Account.SecondsUntil(account.FreeChestAt) == 0 || account.FreeChestVideos <= 0)
			{
				server.Push(session, 36, new Writer().PutByte(1));
				return;
			}
			account.FreeChestAt = account.FreeChestAt.AddSeconds(-account.FreeChestVideoReduce);
			account.FreeChestVideos--;
			server.Push(session, 36, new Writer().PutByte(0).PutInt(Account.SecondsUntil(account.FreeChestAt)).PutByte((byte)account.FreeChestVideos));
		}

		/// <summary>
		/// OpenChestWinInbound: code (1 waiting or score short), the next wait, the score the next
		/// chest needs, the rewards of data/winchest.json's chest for that score.
		/// </summary>
		[Opcode(37)]
		public static void OpenWinChest(Server server, Session session, Reader request)
		{
			Account account = session.Account;
			if (account == null || Account.SecondsUntil(account.WinChestAt) > 0 || account.WinChestScore < account.WinChestMaxScore)
			{
				server.Push(session, 37, new Writer().PutByte(1));
				return;
			}
			JsonElement chests = GameData.File("winchest").GetProperty("data").GetProperty("chests:obj[u8]");
			JsonElement chest = chests[0];
			foreach (JsonElement candidate in chests.EnumerateArray())
			{
				if (candidate.GetProperty("crown:u8").GetInt32() == account.WinChestMaxScore)
				{
					chest = candidate;
				}
			}
			List<Reward> rewards = Products.OpenChest(account, chest);
			account.WinChestScore = 0;
			account.WinChestAt = DateTime.UtcNow.AddSeconds(Products.Lobby("winChestSeconds"));
			Writer reply = new Writer().PutByte(0).PutInt(Account.SecondsUntil(account.WinChestAt)).PutByte((byte)account.WinChestMaxScore);
			Products.WriteAll(rewards, reply);
			server.Push(session, 37, reply);
		}

		/// <summary>
		/// RewardDailyMissionInbound: code (1 not done or taken), the mission, the card given and
		/// how many, the coins and experience given.
		/// </summary>
		[Opcode(61)]
		public static void Mission(Server server, Session session, Reader request)
		{
			int id = request.GetByte();
			Account account = session.Account;
			JsonElement? mission = null;
			foreach (JsonElement candidate in GameData.File("missions").GetProperty("missions").EnumerateArray())
			{
				if (candidate.GetProperty("id").GetInt32() == id)
				{
					mission = candidate;
				}
			}
			int progress = 0;
			if (account != null)
			{
				account.MissionProgress.TryGetValue(id, out progress);
			}
			if (account == null || mission == null || account.MissionsRewarded.Contains(id) || progress < mission.Value.GetProperty("quantity").GetInt32())
			{
				server.Push(session, 61, new Writer().PutByte(1));
				return;
			}
			int coin = mission.Value.GetProperty("coin").GetInt32();
			int exp = mission.Value.GetProperty("exp").GetInt32();
			List<Reward> cards = Products.OpenChest(account, new[] { 0, 0 }, new[] { new[] { mission.Value.GetProperty("randomCardNum").GetInt32(), mission.Value.GetProperty("randomCardNum").GetInt32() }, new[] { 0, 0 }, new[] { 0, 0 } }, new[] { 0, 0 });
			Reward card = cards.Count > 0 ? cards[0] : new Reward();
			account.Coin += coin;
			Products.AddExperience(account, exp);
			account.MissionsRewarded.Add(id);
			server.Push(session, 61, new Writer().PutByte(0).PutByte((byte)id).PutByte((byte)card.Id).PutByte((byte)card.Quantity).PutInt(coin).PutInt(exp));
		}

		/// <summary>
		/// RewardAchievementInbound: code (1 not reached or taken), the achievement, its diamonds
		/// and experience. Reached when the player's statistic playerStatisticIndex is at least quantity.
		/// </summary>
		[Opcode(66)]
		public static void Achievement(Server server, Session session, Reader request)
		{
			int id = request.GetByte();
			Account account = session.Account;
			JsonElement? achievement = null;
			foreach (JsonElement candidate in GameData.File("achievements").GetProperty("data").GetProperty("achievements:obj[u8]").EnumerateArray())
			{
				if (candidate.GetProperty("id:u8").GetInt32() == id)
				{
					achievement = candidate;
				}
			}
			int value = 0;
			if (account != null && achievement != null)
			{
				account.Statistics.TryGetValue(achievement.Value.GetProperty("playerStatisticIndex:u8").GetInt32(), out value);
			}
			if (account == null || achievement == null || account.AchievementsRewarded.Contains(id) || value < achievement.Value.GetProperty("quantity:i32").GetInt32())
			{
				server.Push(session, 66, new Writer().PutByte(1));
				return;
			}
			int diamond = achievement.Value.GetProperty("diamond:i32").GetInt32();
			int exp = achievement.Value.GetProperty("exp:i32").GetInt32();
			account.Diamond += diamond;
			Products.AddExperience(account, exp);
			account.AchievementsRewarded.Add(id);
			server.Push(session, 66, new Writer().PutByte(0).PutByte((byte)id).PutInt(diamond).PutInt(exp));
		}

		/// <summary>
		/// MiniGameSpinInbound: code (0 spun, 1 no spin left), the slot the wheel stops on and its
		/// reward. Type 1 is the free spin, 2 the video spin; each waits its duration of
		/// data/spin.json in minutes (SpinController multiplies them by 60).
		/// </summary>
		[Opcode(70)]
		public static void Spin(Server server, Session session, Reader request)
		{
			int type = request.GetShort();
			Account account = session.Account;
			JsonElement spin = GameData.File("spin").GetProperty("data");
			bool free = type == 1;
			if (account == null || (type != 1 && type != 2) || Account.SecondsUntil(free ? account.SpinFreeAt : account.SpinVideoAt) > 0)
			{
				server.Push(session, 70, new Writer().PutByte(1));
				return;
			}
			int minutes = spin.GetProperty(free ? "freeSpinDuration:i16" : "watchVideoDuration:i16").GetInt32();
			if (free)
			{
				account.SpinFreeAt = DateTime.UtcNow.AddMinutes(minutes);
			}
			else
			{
				account.SpinVideoAt = DateTime.UtcNow.AddMinutes(minutes);
			}
			JsonElement slots = spin.GetProperty("rewarded:obj[u8]");
			JsonElement slot = slots[Products.Between(0, slots.GetArrayLength() - 1)];
			Reward reward = Products.Read(slot.GetProperty("reward:obj"));
			Products.Give(account, reward);
			Writer reply = new Writer().PutByte(0).PutByte((byte)slot.GetProperty("slot:u8").GetInt32());
			Products.Write(reward, reply);
			server.Push(session, 70, reply);
		}

		/// <summary>
		/// Op 75: a road map level's video reward of data/roadmapads.json, once per level; code only.
		/// </summary>
		[Opcode(75)]
		public static void RoadMapVideo(Server server, Session session, Reader request)
		{
			int level = request.GetByte();
			Account account = session.Account;
			int code = 1;
			if (account != null && !account.RoadMapAdsReceived.Contains(level))
			{
				foreach (JsonElement ads in GameData.File("roadmapads").GetProperty("mapAds:obj[u8]").EnumerateArray())
				{
					if (ads.GetProperty("id:u8").GetInt32() == level)
					{
						Products.Give(account, Products.Read(ads.GetProperty("reward:obj")));
						account.RoadMapAdsReceived.Add(level);
						code = 0;
					}
				}
			}
			server.Push(session, 75, new Writer().PutByte((byte)code));
		}

		/// <summary>
		/// Op 38, the video after a won campaign level (the level's id): RoadMapAdsRewardInboud, one
		/// RewardServer, coins for the stars the player holds on that level (at least one star's).
		/// </summary>
		[Opcode(38)]
		public static void CampaignVideo(Server server, Session session, Reader request)
		{
			int level = request.GetByte();
			Account account = session.Account;
			CampaignState state = account == null ? null : account.Campaign.Find(c => c.Id == level);
			Reward reward = new Reward { Type = 1, Quantity = Products.Lobby("campaignCoinPerStar") * Math.Max(1, state == null ? 0 : state.Star) };
			if (account != null)
			{
				Products.Give(account, reward);
			}
			Writer reply = new Writer();
			Products.Write(reward, reply);
			server.Push(session, 38, reply);
		}
	}
}
