// Stand-in for the game's server: op 253, events. Sub-op 1 lists the active events of data/events.json, sub-op 2 the player's purchases of each offer; the shop handlers ask here for the offer on a product.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer.Handlers
{
	/// <summary>
	/// One offer: an event rule on one product (MEventData).
	/// </summary>
	public class Offer
	{
		public int EventId;
		public int RuleId;
		public int ItemId;
		public int ItemType;
		/// <summary>
		/// 1 discount, 2 bonus (EventDataType), by Value percent; Time purchases allowed (0 no limit).
		/// </summary>
		public int Type;
		public int Value;
		public int Time;

		public string Key
		{
			get { return EventId + "/" + RuleId + "/" + ItemId; }
		}

		public int Bought(Account account)
		{
			int count;
			account.EventBuys.TryGetValue(Key, out count);
			return count;
		}

		public bool IsMax(Account account)
		{
			return Time > 0 && Bought(account) >= Time;
		}

		/// <summary>
		/// As MEventData.GetPrice and GetQuantity.
		/// </summary>
		public int Price(int price)
		{
			return Type == 1 ? (int)(price - price * Value / 100f) : price;
		}

		public int Quantity(int quantity)
		{
			return Type == 2 ? (int)(quantity + quantity * Value / 100f) : quantity;
		}
	}

	public static class Events
	{
		private const byte OPCODE = 253;

		private const int DIAMOND_GROUP = 8;

		[Opcode(OPCODE)]
		public static void Handle(Server server, Session session, Reader request)
		{
			byte subOpCode = request.GetByte();
			Writer reply = new Writer().PutByte(subOpCode);
			switch (subOpCode)
			{
				case 1:
					reply.PutByte(0).PutBytes(GameData.Bytes(GameData.File("events").GetProperty("active")));
					break;
				case 2:
					if (session.Account == null)
					{
						reply.PutByte(1);
						break;
					}
					List<Offer> offers = All();
					reply.PutByte(0).PutByte((byte)offers.Count);
					foreach (Offer offer in offers)
					{
						reply.PutShort((short)offer.EventId).PutByte((byte)offer.RuleId).PutByte((byte)offer.ItemId).PutByte((byte)offer.Bought(session.Account));
					}
					break;
				default:
					Console.WriteLine("[GameServer] event sub-op " + subOpCode + " not answered");
					return;
			}
			server.Push(session, OPCODE, reply);
		}

		/// <summary>
		/// Every offer of the events running now.
		/// </summary>
		public static List<Offer> All()
		{
			List<Offer> offers = new List<Offer>();
			foreach (JsonElement e in GameData.File("events").GetProperty("active").GetProperty("events:obj[u8]").EnumerateArray())
			{
				JsonElement schedule = e.GetProperty("Schedule");
				double now = 0;
				if (schedule.GetProperty("StartTime:days").GetDouble() > now || schedule.GetProperty("EndTime:days").GetDouble() < now)
				{
					continue;
				}
				foreach (JsonElement rule in e.GetProperty("Data:obj[u8]").EnumerateArray())
				{
					foreach (JsonElement itemId in rule.GetProperty("ItemIds:u8[u8]").EnumerateArray())
					{
						offers.Add(new Offer
						{
							EventId = e.GetProperty("Id:i16").GetInt32(),
							RuleId = rule.GetProperty("Id:u8").GetInt32(),
							ItemId = itemId.GetInt32(),
							ItemType = rule.GetProperty("ItemType:u8").GetInt32(),
							Type = rule.GetProperty("Type:u8").GetInt32(),
							Value = rule.GetProperty("Value:i16").GetInt32(),
							Time = rule.GetProperty("Time:u8").GetInt32()
						});
					}
				}
			}
			return offers;
		}

		/// <summary>
		/// The offer on a shop product, or on a diamond pack (GameData.GetEventDataByItemId and
		/// GetEventDataByIAPId); null when there is none.
		/// </summary>
		public static Offer Find(int itemId, bool diamondPack)
		{
			return All().Find(o => o.ItemId == itemId && (o.ItemType == DIAMOND_GROUP) == diamondPack);
		}

		public static void Count(Account account, Offer offer)
		{
			if (offer != null)
			{
				account.EventBuys[offer.Key] = offer.Bought(account) + 1;
			}
		}
	}
}
