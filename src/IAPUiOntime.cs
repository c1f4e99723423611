/*
 * Shows a one-time store offer: when enabled, it subscribes to the purchase reply and displays the
 * offer's localized price, or a placeholder if the store has no such product. Buying starts an
 * app-store purchase for the offer sku, and the reply closes the popup, grants and shows the
 * rewards, and refreshes the lobby balances.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPUiOntime : MonoBehaviour
{
    public Button btClose;
    public Button btBuy;
    public Image imgEvent;
    public Text txtQuantityCoin;
    public GameObject objCanvas;
	
    void Start()
    {
        btClose.onClick.AddListener(() =>
        {
            ClickClose();
        });

        btBuy.onClick.AddListener(() =>
        {
            ClickBuy();
        });
        // Replaces any assigned canvas with the parent object, so closing hides the whole parent
        // rather than only this panel.
        objCanvas = transform.parent.gameObject;
    }
    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps one handler per enable cycle, so
        // rewards are not applied twice after the popup reopens.
        GameManager.instance.gameConnector.callBackBuyIAPOntime += CallBackBuy;
        UnityEngine.Purchasing.Product product = InAppPurchaseController.instance.GetProduct(GameManager.instance.data.iapOntimeData.SkuOnTime);
		if(product != null)
		{
			txtQuantityCoin.text = product.metadata.localizedPriceString;
		}
		else
		{
			txtQuantityCoin.text = "XXX";
		}
	}
	void OnDisable()
	{
		GameManager.instance.gameConnector.callBackBuyIAPOntime -= CallBackBuy;
	}
	void ClickClose()
	{
		objCanvas.SetActive(false);
	}
	void ClickBuy()
	{
		InAppPurchaseController.instance.BuyDiamond(GameManager.instance.data.iapOntimeData.SkuOnTime);
		GAManager.TrackEvent("Shop", "Onetimepurchaseclick");
	}
	void CallBackBuy(IAPOnTimeBuyInbound data)
	{
		objCanvas.SetActive(false);
		SceneUIController.instance.boddyLobbyController.OneTimeBuyed();
		GAManager.TrackEvent("Shop", "Onetimepurchase");
		GameManager.instance.data.profile.AddRewards(data.rewards);
        SceneUIController.instance.dataInventory.UpdateCardByReward(data.rewards);
        SceneUIController.instance.lobbyController.SetCoin();
        SceneUIController.instance.lobbyController.SetDiamond();
		SceneUIController.instance.OpenCanvasOpenChest(data.rewards,OpenChestController.TypeChest.Normal,2, true);
		Helper.ShowDebug(data.rewards);
	}
}
