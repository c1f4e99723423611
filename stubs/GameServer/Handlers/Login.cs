// Stand-in for the game's server: op 3, login by device id. An unknown device gets op 50 (choose a hero, then op 14); a known one its profile and the one-time offer.
using System;

namespace GameServer.Handlers
{
	public static class Login
	{
		[Opcode(3)]
		public static void Handle(Server server, Session session, Reader request)
		{
			string token = request.GetString(true);
			string deviceId = request.GetString(true);
			string email = request.GetString(true);
			session.DeviceId = deviceId;
			Account account = server.Accounts.Find(deviceId);
			if (account == null)
			{
				Console.WriteLine("[GameServer] login: new device " + deviceId);
				server.Push(session, 50, new Writer());
				return;
			}
			LogIn(server, session, account);
		}

		/// <summary>
		/// Puts the account on this session (the session it was on before gets op 0 code 3, logged in
		/// elsewhere), sends the op 3 reply with the profile and pushes the one-time offer of
		/// data/offer.json (op 19) and the news list.
		/// </summary>
		public static void LogIn(Server server, Session session, Account account)
		{
			if (account.Session != null && account.Session != session)
			{
				server.Push(account.Session, 0, new Writer().PutByte(3));
				account.Session.Account = null;
			}
			account.Session = session;
			account.Zone = 0;
			session.Account = account;
			Console.WriteLine("[GameServer] login: user " + account.UserId + " " + account.Name);
			server.Push(session, 3, Profile(account));
			server.Push(session, 19, new Writer().PutBytes(GameData.Bytes(GameData.File("offer", server.WebAddress))));
			News.Push(server, session);
		}

		/// <summary>
		/// LoginInbound: code 0, then the profile with u8 counts before each list.
		/// </summary>
		private static Writer Profile(Account account)
		{
			Writer writer = new Writer();
			writer.PutByte(0);
			writer.PutLong(account.UserId);
			writer.PutString(account.Name, true);
			writer.PutInt(account.Coin);
			writer.PutInt(account.Diamond);
			writer.PutByte((byte)account.Level);
			writer.PutInt(account.Experience);
			writer.PutInt(account.Mmr);
			writer.PutByte((byte)account.AvatarId);
			writer.PutByte((byte)account.FlagId);
			writer.PutByte((byte)account.RenameCount);
			writer.PutByte((byte)account.Heroes.Count);
			foreach (HeroState hero in account.Heroes)
			{
				writer.PutByte((byte)hero.Id).PutByte((byte)hero.Level).PutByte((byte)hero.Star);
				writer.PutByte((byte)hero.Element).PutByte((byte)hero.Gender);
			}
			writer.PutByte((byte)account.Campaign.Count);
			foreach (CampaignState level in account.Campaign)
			{
				writer.PutByte((byte)level.Id).PutByte((byte)level.Star);
			}
			writer.PutByte((byte)account.Items.Count);
			foreach (ItemState item in account.Items)
			{
				writer.PutByte((byte)item.Id).PutInt(item.Quantity);
			}
			writer.PutByte((byte)account.Statistics.Count);
			foreach (var statistic in account.Statistics)
			{
				writer.PutByte((byte)statistic.Key).PutInt(statistic.Value);
			}
			writer.PutByte((byte)account.AchievementsRewarded.Count);
			foreach (int id in account.AchievementsRewarded)
			{
				writer.PutByte((byte)id);
			}
			writer.PutInt((int)DateTime.UtcNow.TimeOfDay.TotalSeconds);
			writer.PutBool(account.DailyGiftReceived);
			writer.PutByte((byte)account.DailyLoginCount);
			writer.PutByte((byte)account.ReconnectKey.Length).PutBytes(account.ReconnectKey);
			writer.PutInt(Account.SecondsUntil(account.FreeChestAt)).PutByte((byte)account.FreeChestVideos).PutUshort((ushort)account.FreeChestVideoReduce);
			writer.PutByte((byte)account.WinChestScore).PutByte((byte)account.WinChestMaxScore).PutInt(Account.SecondsUntil(account.WinChestAt));
			writer.PutInt(Account.SecondsUntil(account.SpinVideoAt)).PutInt(Account.SecondsUntil(account.SpinFreeAt));
			writer.PutByte((byte)account.RoadMapAdsReceived.Count);
			foreach (int level in account.RoadMapAdsReceived)
			{
				writer.PutByte((byte)level);
			}
			return writer;
		}
	}
}
