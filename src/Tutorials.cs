/*
 * Runs guided lobby tutorials by pointing a hand at one UI target at a time and, with Show,
 * drawing that target above a dimming panel. Each tutorial's Check method reads profile data and,
 * only when no tutorial is running, calls its Step1, which sets the tutorial's flag and opens a
 * text popup whose close (button or 7-second timeout) starts the next step. Later steps are called
 * from other UI code and mostly do nothing unless their flag is set. End methods clear the flags,
 * restore any disabled scrolling and call Close. Each Show or ShowHand first destroys the previous
 * target's raycaster and canvas, so only one target is raised at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Tutorials : MonoBehaviour {
	/// <summary>
	/// Set by Awake to the first instance that wakes; the instance getter falls back to
	/// FindObjectOfType when it is still null.
	/// </summary>
	public static Tutorials _instance;


	[SerializeField]
	public GameObject panel, hand;

	/// <summary>
	/// True while any tutorial runs; every Check method returns early when it is set, so a second
	/// tutorial cannot start over a running one.
	/// </summary>
	public bool isTutorial;

	/// <summary>
	/// Per-tutorial flags that gate that tutorial's later steps; only the matching Step1 sets one
	/// and only the matching End method clears it.
	/// </summary>
	public bool isTutorialUseItem;//campaign pop up choose item
	public bool isTutorialDailyGift;//daily gift 
	public bool isTutorialUnlockHero;//daily gift choose hero
	public bool isTutorialUpgradeHero;//upgarde hero
	public bool isTutorialUpGradePowerupCard;//upgrade powerup finsh
	public bool isTutorialOpenBox;//opend box first time

	public GameObject fxPlay;

	public Button btClosePanelTut;
	public GameObject panelTut;
	public Text txtTut1;
	public Text txtTut2;
	public GameObject g_ButtonShop;
	public GameObject g_ButtonInventory;
	/// <summary>
	/// Inventory list index of the hero card to upgrade, chosen by CheckTutUpgaradeHero and read by
	/// Step2TutUpgaradeHero.
	/// </summary>
	public int indexCardHeroUpgarade { get; set; }
	/// <summary>
	/// Inventory index of a power-up card, written by CheckTutUpgradePowerupCard.
	/// </summary>
	public int indexPowerupCardUpgarade { get; set; }
	public static Tutorials instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<Tutorials> ();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Shows the same text in both text fields. closeAction runs once, either on the close button
	/// or after 7 seconds. Clicking stops the timer, so the action does not run a second time.
	/// </summary>
	public void ShowTextTut (string txt,UnityAction closeAction){
		txtTut1.text = txt;
		txtTut2.text = txt;
		panelTut.SetActive (true);
		// Clears the listeners added by an earlier call, so a previous popup's actions don't fire
		// again.
		btClosePanelTut.onClick.RemoveAllListeners ();

		ieCloseTextTut = CloseTextTut (closeAction);
		StartCoroutine (ieCloseTextTut);

		// closeAction is added before the hiding lambda, so it runs first on click.
		btClosePanelTut.onClick.AddListener (closeAction);
		btClosePanelTut.onClick.AddListener (()=>{
			panelTut.SetActive(false);
			if(ieCloseTextTut!=null)
				StopCoroutine(ieCloseTextTut);
		});
		

	}
	/// <summary>
	/// Holds the running timeout so the close button can stop it.
	/// </summary>
	IEnumerator ieCloseTextTut;

	/// <summary>
	/// Timeout path: after 7 seconds it runs the same action as the button, then hides the popup.
	/// </summary>
	IEnumerator CloseTextTut(UnityAction closeAction){
		yield return new WaitForSeconds (7);
		closeAction ();
		panelTut.SetActive (false);
	

	}


	/// <summary>
	/// Components on the currently raised target; a non-null canvas means some target is still
	/// highlighted.
	/// </summary>
	Canvas canvas;
	GraphicRaycaster graphicRaycaster;
	/// <summary>
	/// Layer and order given to a raised target's canvas so it draws above the panel.
	/// </summary>
	string sortingLayerName = "Tutorial";
	int sortingOrder = 2;
	void Awake () {
		if (_instance == null) {
			_instance = this;
		}
	}

	/// <summary>
	/// Close this instance.
	/// </summary>
	public void Close () {
		// Removes the highlight components from the last target before hiding the hand and panel.
		if (canvas != null) {

			Destroy (graphicRaycaster);
			Destroy (canvas);
		}
		CloseHand ();
		ShowPanel (false);
	}
	/// <summary>
	/// Show the specified Game object.
	/// </summary>
	/// <param name="g">The Game object.</param>
	public void Show (GameObject g) {

		// Tears down the previous highlight before raising a new target; a null g only clears.
		if (canvas != null) {
			Destroy (graphicRaycaster);
			Destroy (canvas);

			CloseHand ();
		}

		if (g != null) {
			// GraphicRaycaster requires a Canvas, so adding it also adds a Canvas if the target
			// lacks one. The raycaster lets the separately sorted canvas still take clicks.
			graphicRaycaster = g.AddComponent<GraphicRaycaster> ();
			canvas = g.GetComponent<Canvas> ();
			canvas.enabled = true;

			canvas.overrideSorting = true;
			canvas.sortingLayerName = sortingLayerName;
			canvas.sortingOrder = sortingOrder;
			hand.SetActive (true);
			// worldPositionStays is false, so the hand keeps its local values and sits on the
			// target's centre once localPosition is zeroed.
			hand.transform.SetParent (g.transform, false);
			hand.transform.localPosition = Vector3.zero;
			hand.transform.localScale = Vector3.one;
			ShowPanel (true);
		}

	}

	/// <summary>
	/// Show the specified Game object and scale.
	/// </summary>
	/// <param name="g">The Game object.</param>
	/// <param name="scale">Scale.</param>
	public void Show (GameObject g,Vector3 scale) {

		// Same as Show but with a hand scale; a scale of (-1,1,1) mirrors the hand horizontally.
		if (canvas != null) {
			Destroy (graphicRaycaster);
			Destroy (canvas);

			CloseHand ();
		}

		if (g != null) {
			graphicRaycaster = g.AddComponent<GraphicRaycaster> ();
			canvas = g.GetComponent<Canvas> ();
			canvas.enabled = true;

			canvas.overrideSorting = true;
			canvas.sortingLayerName = sortingLayerName;
			canvas.sortingOrder = sortingOrder;
			hand.SetActive (true);
			hand.transform.SetParent (g.transform, false);
			hand.transform.localPosition = Vector3.zero;
			hand.transform.localScale = scale;
			ShowPanel (true);
		}

	}


	/// <summary>
	/// Shows the hand.
	/// </summary>
	/// <param name="g">The Game object.</param>
	public void ShowHand (GameObject g) {
		// Points at g without raising it and hides the panel, so the rest of the screen stays
		// usable. Unlike Show, g is not checked for null.
		if (canvas != null) {
			
			Destroy (graphicRaycaster);
			Destroy (canvas);
		}
		ShowPanel (false);
		hand.transform.SetParent (g.transform, false);
		hand.transform.localPosition = Vector3.zero;
		hand.transform.localScale = Vector3.one;
		hand.SetActive (true);
	}

	/// <summary>
	/// Shows the hand.
	/// </summary>
	/// <param name="g">The Game object.</param>
	public void ShowHand (GameObject g,Vector3 scale) {
		if (canvas != null) {

			Destroy (graphicRaycaster);
			Destroy (canvas);
		}
		ShowPanel (false);
		hand.transform.SetParent (g.transform, false);
		hand.transform.localScale = scale;
		hand.transform.localPosition = Vector3.zero;
		hand.SetActive (true);
	}
	/// <summary>
	/// Shows the hand.
	/// </summary>
	/// <param name="g">The Game object.</param>
	public void ShowHand (GameObject g,float offsetScale,Vector3 pos) {
		// Scales the hand uniformly by offsetScale and places it at pos in g's local space.
		// Step2TutMap2 passes 0.013 and (0, 0.8, -1.5).
		if (canvas != null) {

			Destroy (graphicRaycaster);
			Destroy (canvas);
		}
		ShowPanel (false);
		hand.transform.SetParent (g.transform, false);
		hand.transform.localScale = Vector3.one*offsetScale;
		hand.transform.localPosition = pos;
		hand.SetActive (true);
	}


	/// <summary>
	/// Closes the hand.
	/// </summary>
	public void CloseHand () {

		hand.SetActive (false);
	}

	/// <summary>
	/// Shows the panel.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowPanel(bool isShow) {
		panel.SetActive (isShow);
	}

	public void ShowFxPlay() {
		fxPlay.SetActive (true);
	}


	/// <summary>
	/// Map 2 tutorial: the popup's close highlights the campaign button.
	/// </summary>
	public void Step1TutMap2(){
		ShowTextTut ("You should hone your combat skills in campaign mode ", ShowClickCampaign);

		isTutorialUseItem = true;
		isTutorial = true;

	}

	public void ShowClickCampaign(){
		Close ();

		Show (SceneUIController.instance.boddyLobbyController.btCampaign.gameObject);
	}


	/// <summary>
	/// Points at the level element at index 1 of the choose-level list and logs an analytics event.
	/// </summary>
	public void Step2TutMap2(){
		if (isTutorialUseItem) {
			ShowHand (SceneUIController.instance.uiChooseLevelController.listElementChoseLevel [1].gameObject, 0.013f, new Vector3 (0, 0.8f, -1.5f));
			GAManager.TrackEvent ("Tutorial", "Map2", "Choose_Campaign");
		}
	}

	public void Step3TutMap2(){
		if (isTutorialUseItem) {
			
			Show (SceneUIController.instance.battleInfoUIController.btCampaignReady.gameObject);
		}
	}

	public void Step4TutMap2(){
		if (isTutorialUseItem) {
			ShowTextTut ("Choose your items before every battle. Wisely selecting supporting items is the key to every victory",()=>{
				Step5TutMap2();
			});
		}
	}

	/// <summary>
	/// Not gated by the flag. Hides the card panel's confirm button, so the highlighted btTut is
	/// the way forward.
	/// </summary>
	public void Step5TutMap2(){
		Show (SceneUIController.instance.chooseHeroCampaign.btTut);

		SceneUIController.instance.chooseHeroCampaign.panelSelectCard.btConfirm.gameObject.SetActive (false);
	}

	public void Step6TutMap2(){
		if (instance.isTutorialUseItem) {
			GAManager.TrackEvent ("Tutorial", "Map2", "Choose_Item");
			instance.ShowHand (SceneUIController.instance.chooseHeroCampaign.panelSelectCard.listElement [0].gameObject, new Vector3 (-1, 1, 1));
		}
	}

	/// <summary>
	/// Not gated by the flag; activates g before pointing at it.
	/// </summary>
	public void Step7TutMap2(GameObject g){
		g.SetActive (true);
		instance.ShowHand (g);
	}

	/// <summary>
	/// Daily gift tutorial: the popup's close highlights the gift button with a mirrored hand.
	/// </summary>
	public void Step1TutDaiLyGift(){
		ShowTextTut ("Everyday, you can get some valuable rewards here.", ShowClickOpenDailyGift);

		isTutorial = true;
		isTutorialDailyGift = true;

	}
	public void ShowClickOpenDailyGift(){
		if(isTutorialDailyGift)
		Show (SceneUIController.instance.boddyLobbyController.btGift.gameObject, new Vector3 (-1, 1, 1));
	}
	/// <summary>
	/// Hides the exit button so the player must press receive first.
	/// </summary>
	public void Step2DaiLyGift(){
		if (isTutorialDailyGift) {
			Show (SceneUIController.instance.giftControler.btReceive.gameObject);
			SceneUIController.instance.giftControler.btExit.gameObject.SetActive (false);
		}
	}

	public void Step21DaiLyGift(){
		if (isTutorialDailyGift) {
			Close ();
		}
	}

	/// <summary>
	/// Re-shows the exit button and highlights its first child rather than the button itself.
	/// </summary>
	public void Step3DaiLyGift(){
		if (isTutorialDailyGift) {
			SceneUIController.instance.giftControler.btExit.gameObject.SetActive (true);
			Show (SceneUIController.instance.giftControler.btExit.transform.GetChild(0).gameObject);
		}
	}

	public void EndtutDaiLyGift(){
		if(isTutorialDailyGift){
			isTutorialDailyGift = false;
			isTutorial = false;

			Close();
		}
	}


	/// <summary>
	/// Disables the hero card list's scrolling half a second later; EndtutUnlockHero and
	/// EndTutUpgradeHero re-enable it.
	/// </summary>
	IEnumerator TurnOffScrollRect(){
		yield return new WaitForSeconds (0.5f);
		SceneUIController.instance.controllerInventory.heroCardController.scrollRect.enabled = false;
	}


	public void Step1TutUnlockHero(){
		ShowTextTut ("Nice! You can unlock a new hero with daily rewards",ShowClickInventory);

		isTutorialUnlockHero = true;
		isTutorial = true;

	}
	public void ShowClickInventory() {
		if(isTutorialUnlockHero)
		Show (g_ButtonInventory);
	}
	public void Step2UnlockHero(){
		if (isTutorialUnlockHero) {
			// Highlights the hero card at index 2 of the inventory list.
			Show (SceneUIController.instance.controllerInventory.heroCardController.listElementCard [2].gameObject);
			StartCoroutine (TurnOffScrollRect ());

		}
	}

	public void Step3UnlockHero(GameObject g){
		if (isTutorialUnlockHero) {
			
			Show (g);
		}
	}


	public void EndtutUnlockHero(){

		if (isTutorialUnlockHero) {
			SceneUIController.instance.controllerInventory.heroCardController.scrollRect.enabled = true;
			isTutorialUnlockHero = false;
			isTutorial = false;
			Close ();
		}

	}

	public void Step1TutUpgaradeHero(){
		ShowTextTut ("Congratulations! One of your heroes is now ready to upgrade!",ShowClickInventoryUpgaradeHero);

		isTutorialUpgradeHero = true;
		isTutorial = true;

	}
	public void ShowClickInventoryUpgaradeHero(){
		if(isTutorialUpgradeHero)
		Show (g_ButtonInventory);
	}
	public void Step2TutUpgaradeHero(){
		if (isTutorialUpgradeHero) {
			
			// Scrolls the hero grid so the target row is in view, treating three cards per row.
			// For index 7: row 7/3 = 2, y = 140 + 2*270 + 20 = 700; x and z stay unchanged.
			int indexRow = instance.indexCardHeroUpgarade / 3;
			int yPos = 140 + indexRow * 270 + 20;
			Vector3 pos;
			RectTransform rectContentSize = SceneUIController.instance.controllerInventory.heroCardController.contentSize.GetComponent<RectTransform> ();
			pos.x = rectContentSize.localPosition.x;
			pos.y = yPos;
			pos.z = rectContentSize.localPosition.z;
			rectContentSize.localPosition = pos;
			
			Show (SceneUIController.instance.controllerInventory.heroCardController.listElementCard [indexCardHeroUpgarade].gameObject);
			StartCoroutine (TurnOffScrollRect ());

		}

	}

	public void Step3TutUpgaradeHero(GameObject g){
		if (isTutorialUpgradeHero) {


			Show (g);
		}
	}

	public void EndTutUpgradeHero(){
		if(isTutorialUpgradeHero){
			
			SceneUIController.instance.controllerInventory.heroCardController.scrollRect.enabled = true;

			isTutorialUpgradeHero = false;
			isTutorial = false;
			Close ();
		}
	}

	public void Step1TutUpgradePowerup(){
		ShowTextTut ("Your power-up card is ready to upgrade. Remember: \"More upgrades, more power\"",ShowClickInventoryUpgradePowerup);

		isTutorialUpGradePowerupCard = true;
		isTutorial = true;
	}
	public void ShowClickInventoryUpgradePowerup(){
		if(isTutorialUpGradePowerupCard)
		Show (g_ButtonInventory);
	}
	public void Step2TutUpgradePowerup(){
		if (isTutorialUpGradePowerupCard) {

			// Highlighting here is left to SetTutorialPowerUp; this step also locks the power-up
			// list's scrolling.
			SceneUIController.instance.controllerInventory.functionController.SetTutorialPowerUp ();
			SceneUIController.instance.controllerInventory.powerUpCardController.scrollRect.enabled = false;
		}
	}

	public void Step3TutUpgradePowerup(GameObject g){
		if (isTutorialUpGradePowerupCard) {
			Show (g);
		}
	}



	public void EndtutUpgradePowerup(){
		if(isTutorialUpGradePowerupCard){
			
			// Restores scrolling that Step2TutUpgradePowerup turned off.
			SceneUIController.instance.controllerInventory.powerUpCardController.scrollRect.enabled = true;

			isTutorialUpGradePowerupCard = false;
			isTutorial = false;
			Close ();
			GAManager.TrackEvent ("Tutorial", "Upgrade power up card");
		}
	}

	public void Step1TutOpenBox(){
		ShowTextTut ("You now have plenty of diamonds. Try using diamonds to buy golden chest to receive more cards",ShowClickShop_BuyBox);

		isTutorialOpenBox = true;
		isTutorial = true;
	}
	public void ShowClickShop_BuyBox(){
		if(isTutorialOpenBox)
		Show (g_ButtonShop);
	}

	public void Step2TutOpenBox(){
		if (isTutorialOpenBox) {
			instance.Show (SceneUIController.instance.shopController.tabFuncControler.listElement [1].gameObject);
			GAManager.TrackEvent ("Tutorial", "Shop", "Click_shop");
		}
	}

	public void Step3TutOpenBox(){
		if (isTutorialOpenBox) {
			// Picks the shop element after the event chests: with 2 event chests it uses element
			// 3, with a null list element 1.
			int index = 0;
			if (SceneUIController.instance.shopController.chestControllerShop.listIndexChestEvent != null) {
				index = SceneUIController.instance.shopController.chestControllerShop.listIndexChestEvent.Count;
			}
			index += 1;
			instance.Show (SceneUIController.instance.shopController.chestControllerShop.listElementShop [index].btNormal.gameObject);
		}
	}

	public void Step4TutOpenBox(GameObject g){
		if (isTutorialOpenBox) {
			instance.Show (g.gameObject);
		}
	}

	public void EndTutOpenBox(){
		if(isTutorialOpenBox){
			isTutorialOpenBox = false;
			isTutorial = false;

			Close();
		}
	}

	/// <summary>
	/// Shared guard for all Check methods.
	/// </summary>
	bool isChectut(){
		return isTutorial;
	}

	public void CheckTutMap2(){
		if (isChectut ())
			return;
		// Starts when the profile has exactly one campaign entry and owns item 18.
		if (GameManager.instance.data.profile.listCampaign.Count == 1 && GameManager.instance.data.profile.CheckContainItem (18)) {
			Step1TutMap2 ();

		}
	}

	public void CheckTutOpenBox(){
		if (isChectut ())
			return;
		// Starts when diamonds cover the price of shop chest 1 and statistic 19 is zero.
		if (GameManager.instance.data.profile.diamond >= GameManager.instance.data.listShopChest [1].diamond && GameManager.instance.data.profile.GetStatistic(19) == 0) {
			Step1TutOpenBox ();
		}
	}

	public void CheckTutDailyGift(){
		if (isChectut ())
			return;
		Helper.ShowDebug ("check tut daily gift");
		// Starts with two campaign entries, a login count of 1 and the gift not yet received.
		if (GameManager.instance.data.profile.listCampaign.Count == 2 && GameManager.instance.data.profile.dailyLoginCount == 1 && !GameManager.instance.data.profile.isReciveDailyGift) {
			Step1TutDaiLyGift ();
		}
	}
	public void CheckTutUnlockHero(){
		if (isChectut ())
			return;
		// Follows the daily gift: same campaign and login state, gift received, hero 11 not owned,
		// and enough cards and coins to unlock it.
		if (GameManager.instance.data.profile.listCampaign.Count == 2 && GameManager.instance.data.profile.dailyLoginCount == 1 && GameManager.instance.data.profile.isReciveDailyGift &&
		    GameManager.instance.data.profile.GetNumberHeroCard (11) >= GameManager.instance.data.profile.GetCardHeroUnlock (11, 0) && GameManager.instance.data.profile.coin >= GameManager.instance.data.profile.GetCoinHeroUnlock (11, 0) && !GameManager.instance.data.profile.CheckContainHero(11)) {
			Step1TutUnlockHero ();
		}
	}
	public void CheckTutUpgaradeHero(){
		if (isChectut ())
			return;

		// The first loop aborts if any owned hero has more than one star. The second picks the
		// first hero with enough cards and coins for step 1, then maps its hero id to a card id
		// and then to an inventory index.
		List<HeroProfile> listHero = GameManager.instance.data.profile.listHero;
		int count = listHero.Count;
		for (int i = 0; i < count; i++) {

			if (GameManager.instance.data.profile.GetStarHero (listHero [i].id) > 1) {
				return;
			}
		}
		for (int i = 0; i < count; i++) {

			if (GameManager.instance.data.profile.GetNumberHeroCard (listHero [i].id) >= GameManager.instance.data.profile.GetCardHeroUnlock (listHero [i].id, 1) && GameManager.instance.data.profile.coin >= GameManager.instance.data.profile.GetCoinHeroUnlock (listHero [i].id, 1)) {
				indexCardHeroUpgarade = SceneUIController.instance.dataInventory.hashMapCardHero [GameManager.instance.data.profile.GetIdCardByIdHero (listHero [i].id)];
				Step1TutUpgaradeHero ();
				return;
			}
		}
	}
	public void CheckTutUpgradePowerupCard(){
		if (isChectut ())
			return;
		int count = 0;

		// Ids are read in groups of three: owning any id at offset 1 or 2 of a group aborts, then
		// offset-0 ids are tested. With 6 ids, the loops check i = 1,4, then 2,5, then 0,3.
		count = ShopConfig.listIdPowerUP.Count;
		for (int i = 1; i < count; i+=3) {
			if (GameManager.instance.data.profile.CheckContainItem(ShopConfig.listIdPowerUP[i])) {
				return;
			}
		}
		for (int i = 2; i < count; i+=3) {
			if (GameManager.instance.data.profile.CheckContainItem(ShopConfig.listIdPowerUP[i])) {
				return;

			}
		}
		for (int i = 0; i < count; i+=3) {
			if(GameManager.instance.data.profile.CheckContainItem(ShopConfig.listIdPowerUP[i])){
				// Stored before the quantity and coin test, so it keeps the last owned card
				// checked even when no tutorial starts.
				indexPowerupCardUpgarade = SceneUIController.instance.dataInventory.hashMapPowerup [ShopConfig.listIdPowerUP [i]];
				if(SceneUIController.instance.dataInventory.listDataPowerupCard [indexPowerupCardUpgarade].quantity >= SceneUIController.instance.dataInventory.listDataPowerupCard [indexPowerupCardUpgarade].quantityUpgradesCard && SceneUIController.instance.dataInventory.coin >=SceneUIController.instance.dataInventory.listDataPowerupCard [indexPowerupCardUpgarade].goldUpgradeCard)
				{
					Step1TutUpgradePowerup ();
					return;
				}
			}
		}
	}
}
