// Stand-in for the game's server: the state it keeps in memory, accounts by device id with their profiles.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
	public class Accounts
	{
		private readonly Dictionary<string, Account> byDevice = new Dictionary<string, Account>();

		private long nextUserId = 1001;

		public Account Find(string deviceId)
		{
			Account account;
			byDevice.TryGetValue(deviceId ?? string.Empty, out account);
			return account;
		}

		/// <summary>
		/// A new account for the device with its first hero (hero 1, the default hero, of the chosen
		/// gender and element), started from data/config.json's "newAccount" and given the welcome mail.
		/// </summary>
		public Account Create(string deviceId, int gender, int element, string name)
		{
			JsonElement start = GameData.File("config").GetProperty("newAccount");
			Account account = new Account();
			account.UserId = nextUserId++;
			account.DeviceId = deviceId;
			account.Name = name;
			account.Coin = start.GetProperty("coin").GetInt32();
			account.Diamond = start.GetProperty("diamond").GetInt32();
			account.Level = 1;
			account.AvatarId = start.GetProperty("avatarId").GetInt32();
			account.FlagId = start.GetProperty("flagId").GetInt32();
			account.WinChestMaxScore = start.GetProperty("winChestMaxScore").GetInt32();
			account.DailyLoginCount = 1;
			account.FreeChestVideos = GameData.File("config").GetProperty("lobby").GetProperty("freeChestVideos").GetInt32();
			account.FreeChestVideoReduce = GameData.File("config").GetProperty("lobby").GetProperty("freeChestVideoReduce").GetInt32();
			account.Heroes.Add(new HeroState { Id = 1, Level = 1, Star = 1, Element = element, Gender = gender });
			foreach (JsonElement item in start.GetProperty("items").EnumerateArray())
			{
				account.Items.Add(new ItemState { Id = item.GetProperty("id").GetInt32(), Quantity = item.GetProperty("quantity").GetInt32() });
			}
			account.ReconnectKey = Guid.NewGuid().ToByteArray();
			account.Mails.Add(MailState.Welcome(account));
			byDevice[deviceId] = account;
			return account;
		}

		#region lobby: link codes, every account
		/// <summary>
		/// Link-device codes (op 17) to the account that asked for them.
		/// </summary>
		public readonly Dictionary<string, Account> LinkCodes = new Dictionary<string, Account>();

		public IEnumerable<Account> All
		{
			get { return new HashSet<Account>(byDevice.Values); }
		}

		public Account FindUser(long userId)
		{
			foreach (Account account in byDevice.Values)
			{
				if (account.UserId == userId)
				{
					return account;
				}
			}
			return null;
		}

		/// <summary>
		/// The account now belongs to this device; its old device no longer finds it.
		/// </summary>
		public void MoveTo(Account account, string deviceId)
		{
			byDevice.Remove(account.DeviceId);
			account.DeviceId = deviceId;
			byDevice[deviceId] = account;
		}
		#endregion

		#region Friends, rooms and matches (server-match)
		/// <summary>
		/// The account that logged in with that Facebook id (op 123), null if none.
		/// </summary>
		public Account FindFacebook(long facebookId)
		{
			foreach (Account account in byDevice.Values)
			{
				if (account.FacebookId == facebookId && facebookId != 0)
				{
					return account;
				}
			}
			return null;
		}
		#endregion
	}

	public class Account
	{
		public long UserId;
		public string DeviceId;
		public string Name;
		public int Coin;
		public int Diamond;
		public int Level;
		public int Experience;
		public int Mmr;
		public int AvatarId;
		public int FlagId;
		public int RenameCount;
		public List<HeroState> Heroes = new List<HeroState>();
		public List<CampaignState> Campaign = new List<CampaignState>();
		public List<ItemState> Items = new List<ItemState>();
		public Dictionary<int, int> Statistics = new Dictionary<int, int>();
		public List<int> AchievementsRewarded = new List<int>();
		public bool DailyGiftReceived;
		public int DailyLoginCount;
		public byte[] ReconnectKey;
		/// <summary>
		/// When the free chest, the win chest and the free and video spins are ready (UTC).
		/// </summary>
		public DateTime FreeChestAt;
		public int FreeChestVideos;
		public int FreeChestVideoReduce;
		public int WinChestScore;
		public int WinChestMaxScore;
		public DateTime WinChestAt;
		public DateTime SpinFreeAt;
		public DateTime SpinVideoAt;
		public List<int> RoadMapAdsReceived = new List<int>();
		/// <summary>
		/// Today's daily missions: progress by mission id, and the ids whose reward was taken.
		/// </summary>
		public Dictionary<int, int> MissionProgress = new Dictionary<int, int>();
		public List<int> MissionsRewarded = new List<int>();
		public List<MailState> Mails = new List<MailState>();
		/// <summary>
		/// Where the player is (zone of op 80: 0 lobby, 1 campaign, 2 PVE, 3 PVP) and the session
		/// logged in on it (null when offline).
		/// </summary>
		public int Zone;
		public Session Session;

		#region lobby: link code, event purchases, results already answered
		public string LinkCode;
		public DateTime LinkCodeUntil;
		/// <summary>
		/// Purchases made through an event offer, by "eventId/ruleId/itemId".
		/// </summary>
		public Dictionary<string, int> EventBuys = new Dictionary<string, int>();
		/// <summary>
		/// Campaign results (op 31) by msgId, so a resend gets the same answer.
		/// </summary>
		public Dictionary<int, byte[]> CampaignResults = new Dictionary<int, byte[]>();
		#endregion

		#region Friends, rooms and matches (server-match)
		/// <summary>
		/// Friends' user ids (both sides hold each other), the Facebook id of op 123, the friend room,
		/// the match the player is in, and the PVE results already given, by the request's msgId.
		/// </summary>
		public List<long> Friends = new List<long>();
		public long FacebookId;
		public FriendRoom Room;
		public Match Match;
		public Dictionary<int, byte[]> PveResults = new Dictionary<int, byte[]>();

		/// <summary>
		/// Online and not free: in a campaign, PVE or PVP zone, in a room, queued or in a match.
		/// </summary>
		public bool Busy
		{
			get { return Zone != 0 || Room != null || Match != null || Queued; }
		}

		public bool Queued;
		#endregion

		/// <summary>
		/// Seconds left until the time, 0 once it has passed.
		/// </summary>
		public static int SecondsUntil(DateTime at)
		{
			return (int)Math.Max(0, Math.Ceiling((at - DateTime.UtcNow).TotalSeconds));
		}
	}

	public class HeroState
	{
		public int Id;
		public int Level;
		public int Star;
		public int Element;
		public int Gender;
	}

	public class CampaignState
	{
		public int Id;
		public int Star;
	}

	public class ItemState
	{
		public int Id;
		public int Quantity;
	}

	public class MailState
	{
		public string MailId;
		public int MailType;
		public int DisplayType;
		/// <summary>
		/// 0 new, 1 opened, 2 reward received.
		/// </summary>
		public int State;
		public long SentTime;
		public long ExpireTime;
		public List<RewardState> Rewards = new List<RewardState>();
		public string Subject;
		public string Content;
		public string SenderName;
		public long SenderPlayerId;
		public int SenderType;

		/// <summary>
		/// The welcome mail of data/mail.json, sent by the system now.
		/// </summary>
		public static MailState Welcome(Account account)
		{
			JsonElement welcome = GameData.File("mail").GetProperty("welcome");
			MailState mail = new MailState();
			mail.MailId = account.UserId + "-1";
			mail.SentTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			mail.ExpireTime = DateTimeOffset.UtcNow.AddDays(welcome.GetProperty("days").GetInt32()).ToUnixTimeMilliseconds();
			mail.Subject = welcome.GetProperty("subject").GetString();
			mail.Content = welcome.GetProperty("content").GetString();
			mail.SenderName = welcome.GetProperty("senderName").GetString();
			foreach (JsonElement reward in welcome.GetProperty("rewards").EnumerateArray())
			{
				mail.Rewards.Add(new RewardState { Type = reward.GetProperty("type").GetInt32(), SubType = reward.GetProperty("subType").GetInt32(), Value = reward.GetProperty("value").GetInt32() });
			}
			return mail;
		}
	}

	/// <summary>
	/// A mail reward (ALLATRO.App.Common.Reward): type (1 coin, 2 diamond, 3 item, 4 exp), sub type, value.
	/// </summary>
	public class RewardState
	{
		public int Type;
		public int SubType;
		public int Value;
	}
}
