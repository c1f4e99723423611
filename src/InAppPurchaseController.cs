// The game's store wrapper over Unity IAP: a paid purchase is sent to the server (op 22) and stays pending until its reply confirms it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// listSku is filled while the shop data is parsed; InitSku then opens the store with those diamond
/// packs. RequestServer confirms a purchase once the server's reply says 0.
/// </summary>
public class InAppPurchaseController : IStoreListener
{
	private static InAppPurchaseController _instance;

	public static InAppPurchaseController instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new InAppPurchaseController();
			}
			return _instance;
		}
	}

	public List<string> listSku = new List<string>();

	private IStoreController storeController;
	private bool isInitializing;

	public void InitSku()
	{
		if (storeController != null || isInitializing)
		{
			return;
		}
		isInitializing = true;
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (string sku in listSku)
		{
			builder.AddProduct(sku, ProductType.Consumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// Null until the store is open; callers then show "XXX" as the price.
	/// </summary>
	public Product GetProduct(string sku)
	{
		return storeController == null ? null : storeController.products.WithID(sku);
	}

	public void BuyDiamond(string sku)
	{
		Product product = GetProduct(sku);
		if (product == null)
		{
			OnPurchaseFailed(null, PurchaseFailureReason.PurchasingUnavailable);
			return;
		}
		storeController.InitiatePurchase(product);
	}

	public void ConfirmPendingPurchase(string sku)
	{
		Product product = GetProduct(sku);
		if (product != null)
		{
			storeController.ConfirmPendingPurchase(product);
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		isInitializing = false;
		storeController = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		isInitializing = false;
		Debug.Log("IAP: store not initialized: " + error);
	}

	/// <summary>
	/// The server gets the sku and the store's receipt; the purchase stays pending with the store
	/// until RequestServer confirms it.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		IAPOutbound outbound = new IAPOutbound();
		outbound.sku = e.purchasedProduct.definition.id;
		outbound.receipt = e.purchasedProduct.receipt;
		GameManager.instance.gameConnector.requestServer.RequestIAP(outbound);
		return PurchaseProcessingResult.Pending;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("IAP: purchase failed: " + reason);
		DialogBehaviour.Instance.ShowDialog("MESSAGE", "Fail purchase");
	}
}
