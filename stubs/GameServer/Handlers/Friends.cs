// Stand-in for the game's server: friends (ops 123, 150, 151, 153, 154, 155, 157, 158). A friend graph of user ids, both sides holding each other; online and busy from the sessions.
using System.Collections.Generic;

namespace GameServer.Handlers
{
	public static class Friends
	{
		/// <summary>
		/// Op 123, Facebook login: the player's Facebook id (loose i64) is kept. AddFriendInbound: code.
		/// </summary>
		[Opcode(123)]
		public static void LoginFacebook(Server server, Session session, Reader request)
		{
			long facebookId = request.GetLong();
			if (session.Account == null)
			{
				server.Push(session, 123, new Writer().PutByte(1));
				return;
			}
			session.Account.FacebookId = facebookId;
			server.Push(session, 123, new Writer().PutByte(0));
		}

		/// <summary>
		/// Op 150, FriendInbound: u8 count, then each FriendInfo (id i64, name, mmr i32, level u8,
		/// avatar u8, Facebook id i64).
		/// </summary>
		[Opcode(150)]
		public static void GetFriends(Server server, Session session, Reader request)
		{
			List<Account> friends = new List<Account>();
			if (session.Account != null)
			{
				foreach (long id in session.Account.Friends)
				{
					Account friend = server.Accounts.FindUser(id);
					if (friend != null)
					{
						friends.Add(friend);
					}
				}
			}
			server.Push(session, 150, List(friends));
		}

		/// <summary>
		/// Op 155, FriendIngameOnline: the online friends that are free, then the busy ones, each a
		/// u8 count and i64 ids.
		/// </summary>
		[Opcode(155)]
		public static void GetOnline(Server server, Session session, Reader request)
		{
			List<long> free = new List<long>();
			List<long> busy = new List<long>();
			if (session.Account != null)
			{
				foreach (long id in session.Account.Friends)
				{
					Account friend = server.Accounts.FindUser(id);
					if (friend != null && friend.Session != null)
					{
						(friend.Busy ? busy : free).Add(id);
					}
				}
			}
			server.Push(session, 155, Ids(Ids(new Writer(), free), busy));
		}

		/// <summary>
		/// Op 151, add by user id (loose i64): code 0, or 1 for oneself, an unknown id, a friend
		/// already, or a full list (config's maxFriend).
		/// </summary>
		[Opcode(151)]
		public static void AddByUserId(Server server, Session session, Reader request)
		{
			Account friend = server.Accounts.FindUser(request.GetLong());
			server.Push(session, 151, new Writer().PutByte(Add(session.Account, friend)));
		}

		/// <summary>
		/// Op 153, add by Facebook id (loose i64): as 151, for the account that logged in with it.
		/// </summary>
		[Opcode(153)]
		public static void AddByFacebookId(Server server, Session session, Reader request)
		{
			Account friend = server.Accounts.FindFacebook(request.GetLong());
			server.Push(session, 153, new Writer().PutByte(Add(session.Account, friend)));
		}

		/// <summary>
		/// Op 154, delete (loose i64 user id): code 0, or 1 when not a friend.
		/// </summary>
		[Opcode(154)]
		public static void Delete(Server server, Session session, Reader request)
		{
			long id = request.GetLong();
			Account account = session.Account;
			if (account == null || !account.Friends.Remove(id))
			{
				server.Push(session, 154, new Writer().PutByte(1));
				return;
			}
			Account friend = server.Accounts.FindUser(id);
			if (friend != null)
			{
				friend.Friends.Remove(account.UserId);
			}
			server.Push(session, 154, new Writer().PutByte(0));
		}

		/// <summary>
		/// Op 157 (empty FriendFacebook): the friends the player has through Facebook. The Facebook
		/// stand-in stays signed out and sends no ids, so the list is the friends with a Facebook id.
		/// </summary>
		[Opcode(157)]
		public static void GetFacebookFriends(Server server, Session session, Reader request)
		{
			server.Push(session, 157, List(FacebookFriends(server, session.Account)));
		}

		/// <summary>
		/// Op 158, FriendFacebookOnline: those friends that are online, free then busy.
		/// </summary>
		[Opcode(158)]
		public static void GetFacebookOnline(Server server, Session session, Reader request)
		{
			List<long> free = new List<long>();
			List<long> busy = new List<long>();
			foreach (Account friend in FacebookFriends(server, session.Account))
			{
				if (friend.Session != null)
				{
					(friend.Busy ? busy : free).Add(friend.UserId);
				}
			}
			server.Push(session, 158, Ids(Ids(new Writer(), free), busy));
		}

		private static byte Add(Account account, Account friend)
		{
			int max = GameData.File("config").GetProperty("gameConfig").GetProperty("maxFriend:u8").GetInt32();
			if (account == null || friend == null || friend == account || account.Friends.Contains(friend.UserId)
				|| account.Friends.Count >= max || friend.Friends.Count >= max)
			{
				return 1;
			}
			account.Friends.Add(friend.UserId);
			friend.Friends.Add(account.UserId);
			return 0;
		}

		private static List<Account> FacebookFriends(Server server, Account account)
		{
			List<Account> friends = new List<Account>();
			if (account == null || account.FacebookId == 0)
			{
				return friends;
			}
			foreach (long id in account.Friends)
			{
				Account friend = server.Accounts.FindUser(id);
				if (friend != null && friend.FacebookId != 0)
				{
					friends.Add(friend);
				}
			}
			return friends;
		}

		private static Writer List(List<Account> friends)
		{
			Writer writer = new Writer().PutByte((byte)friends.Count);
			foreach (Account friend in friends)
			{
				writer.PutLong(friend.UserId).PutString(friend.Name, true).PutInt(friend.Mmr);
				writer.PutByte((byte)friend.Level).PutByte((byte)friend.AvatarId).PutLong(friend.FacebookId);
			}
			return writer;
		}

		private static Writer Ids(Writer writer, List<long> ids)
		{
			writer.PutByte((byte)ids.Count);
			foreach (long id in ids)
			{
				writer.PutLong(id);
			}
			return writer;
		}
	}
}
