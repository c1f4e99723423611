// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers unpaid: every purchase is declined. Not the real library.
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
		public ProductType type { get; private set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
		public string localizedTitle { get; internal set; }
		public string localizedDescription { get; internal set; }
		public string isoCurrencyCode { get; internal set; }
	}

	// The store's listing, as its console holds it apart from the game: each product's shown price (the start fills it).
	public static class StoreListing
	{
		public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
	}

	public class Product
	{
		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			string price;
			StoreListing.Prices.TryGetValue(definition.id, out price);
			// The title is the product id, and the description and currency are empty; Unity IAP
			// fills these from the store's own listing.
			metadata = new ProductMetadata { localizedPriceString = price ?? string.Empty, localizedTitle = definition.id, localizedDescription = string.Empty, isoCurrencyCode = string.Empty };
		}

		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public string receipt { get; private set; }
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

		/// <summary>
		/// The modules are ignored in this stub, so every builder leads to the same store that
		/// declines purchases.
		/// </summary>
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
				else
				{
					Debug.Log("Store: purchase of " + product.definition.id + " not paid");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			});
		}

		// Nothing is ever paid, so no purchase is pending.
		public void ConfirmPendingPurchase(Product product)
		{
		}
	}
}
