// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers unpaid; only a test's StoreStandIn.SetPaid lets a purchase through. Not the real library.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}

		public string id { get; private set; }
		public string storeSpecificId { get { return id; } }
		public ProductType type { get; private set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
		public string localizedTitle { get; internal set; }
		public string localizedDescription { get; internal set; }
		public string isoCurrencyCode { get; internal set; }
		public decimal localizedPrice { get; internal set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			metadata = new ProductMetadata { localizedPriceString = string.Empty, localizedTitle = definition.id, localizedDescription = string.Empty, isoCurrencyCode = string.Empty };
		}

		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get { return true; } }
		public string transactionID { get; internal set; }
		public string receipt { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
	}

	public class ProductCollection
	{
		internal ProductCollection(Product[] all)
		{
			this.all = all;
		}

		public Product[] all { get; private set; }

		public Product WithID(string id)
		{
			return all.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IExtensionProvider
	{
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StoreController controller = new StoreController(listener, builder.products.Select(d => new Product(d)).ToArray());
			EngineHost.Post(() => listener.OnInitialized(controller, controller));
		}
	}

	internal class StoreController : IStoreController, IExtensionProvider
	{
		private readonly IStoreListener listener;
		private readonly HashSet<string> pending = new HashSet<string>();

		internal StoreController(IStoreListener listener, Product[] products)
		{
			this.listener = listener;
			this.products = new ProductCollection(products);
		}

		public ProductCollection products { get; private set; }

		public void InitiatePurchase(string productId)
		{
			InitiatePurchase(products.WithID(productId));
		}

		public void InitiatePurchase(Product product)
		{
			EngineHost.Post(() =>
			{
				if (product == null)
				{
					listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
				}
				else if (pending.Contains(product.definition.id))
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
				}
				else if (!StoreStandIn.TakePayment(product.definition.id))
				{
					Debug.Log("Store: purchase of " + product.definition.id + " not paid");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
				else
				{
					product.transactionID = Guid.NewGuid().ToString("N");
					product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
					if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
					{
						pending.Add(product.definition.id);
					}
				}
			});
		}

		public void ConfirmPendingPurchase(Product product)
		{
			if (product != null)
			{
				pending.Remove(product.definition.id);
			}
		}
	}

	// For tests only: the program itself never calls it.
	public static class StoreStandIn
	{
		private static readonly Dictionary<string, int> paid = new Dictionary<string, int>();

		public static void SetPaid(string productId)
		{
			int count;
			paid.TryGetValue(productId, out count);
			paid[productId] = count + 1;
		}

		internal static bool TakePayment(string productId)
		{
			int count;
			if (!paid.TryGetValue(productId, out count) || count == 0)
			{
				return false;
			}
			paid[productId] = count - 1;
			return true;
		}
	}
}
