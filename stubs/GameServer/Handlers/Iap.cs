// Stand-in for the game's server: op 22, a paid store purchase. Credits a diamond pack of data/shop.json only for a receipt of the store stand-in (stubs/Unity/Purchasing.cs gives one only for a purchase a test set paid), once per transaction; anything else gets code 1.
using System;
using System.Text.Json;

namespace GameServer.Handlers
{
	public static class Iap
	{
		private const int DIAMOND_GROUP = 8;

		/// <summary>
		/// IAPOutbound: sku, receipt (i32 length), the receipt being the store stand-in's
		/// {"Store":"StandIn","TransactionID":...}. IAPInbound: code 0, the diamonds given (i16,
		/// with an event's bonus) and the sku.
		/// </summary>
		[Opcode(22)]
		public static void Handle(Server server, Session session, Reader request)
		{
			string sku = request.GetString(true);
			string receipt = request.GetString(false);
			Account account = session.Account;
			string transaction = Transaction(receipt);
			Product pack = Products.All().Find(p => p.Group == DIAMOND_GROUP && PackageId(p) == sku);
			Offer offer = pack == null ? null : Events.Find(pack.Id, true);
			if (account == null || transaction == null || pack == null || server.Accounts.Receipts.Contains(transaction) || (offer != null && offer.IsMax(account)))
			{
				Console.WriteLine("[GameServer] store purchase of " + sku + " refused");
				server.Push(session, 22, new Writer().PutByte(1));
				return;
			}
			server.Accounts.Receipts.Add(transaction);
			int diamond = pack.Get("diamond");
			if (offer != null)
			{
				diamond = offer.Quantity(diamond);
			}
			account.Diamond += diamond;
			Events.Count(account, offer);
			server.Push(session, 22, new Writer().PutByte(0).PutShort((short)diamond).PutString(sku, true));
		}

		private static string PackageId(Product pack)
		{
			JsonElement id;
			return pack.Fields.TryGetProperty("packageid:str", out id) ? id.GetString() : null;
		}

		/// <summary>
		/// The transaction id of a store stand-in receipt, or null.
		/// </summary>
		private static string Transaction(string receipt)
		{
			try
			{
				using (JsonDocument document = JsonDocument.Parse(receipt))
				{
					JsonElement root = document.RootElement;
					JsonElement store;
					JsonElement transaction;
					if (root.TryGetProperty("Store", out store) && store.GetString() == "StandIn"
						&& root.TryGetProperty("TransactionID", out transaction) && !string.IsNullOrEmpty(transaction.GetString()))
					{
						return transaction.GetString();
					}
				}
			}
			catch (JsonException)
			{
			}
			return null;
		}
	}
}
