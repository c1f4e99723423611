/*
 * Drives the lobby's top bar and left menu. It shows coin, diamond, level, name and experience
 * values that other code passes in or that it reads from GameManager's profile. Button clicks are
 * routed to SceneUIController canvases, and each handler first returns early while certain
 * Tutorials flags are set or its target canvas is already active. ClickBtMenuRight keeps the
 * selected tab in menuCurrent, toggles the matching entry in listBtMenus, and a short coroutine
 * tweens the highlight object objMenuSelected to that entry. Start wires the three top buttons and
 * sizes the highlight after a brief delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UILobbyController : MonoBehaviour
{
	[Header("EFFECT ADD")]
	[Space(10)]
	public LobbyEffectReceive effectCoin;
	public LobbyEffectReceive effectDiamond;
	public LobbyEffectReceive effectExp;

	[Header("BUTTON")]
	[Space(10)]
	public Button btProfile;
	public Button btAddCoin;
	public Button btAddDiamond;

	[Header("DATA INFO")]
	[Space(10)]
	public Text txtLevel;
	public Text txtName;
	public Text txtExp;
	public Image expProgress;

	[Header("DATA ASSET")]
	[Space(10)]
	public Text txtQuantityCoin;
	public Text txtQuantityDiamond;

	[Header("MENU LEFT")]
	[Space(10)]
	public List<ElementBtLobby> listBtMenus;
	public GameObject objMenuSelected;
	public LeanTweenType ltMenuSelectedType;
	public float secondMenuSelectedMove;

	public GameObject objUpgradeNote;
	/// <summary>
	/// Used as an index into listBtMenus through its enum value, so the list order must match
	/// ButtonMenuLobby. It starts at the enum's zero value, which selects listBtMenus[0] first.
	/// </summary>
	ElementBtLobby.ButtonMenuLobby menuCurrent;


	void Start ()
	{
		// Marks the game as not in play whenever the lobby starts.
		GameManager.instance.isPlaying = false;

		btProfile.onClick.AddListener (delegate {
			ClickProfile ();
		});
		btAddCoin.onClick.AddListener (delegate {
			ClickAddCoin ();
		});
		btAddDiamond.onClick.AddListener (delegate {
			ClickAddDiamond ();
		});

		StartCoroutine (WaitToSetSizeSelected ());
	}

	void OnEnable ()
	{
	}

	void OnDisable ()
	{
	}

	/// <summary>
	/// LeanTween id of the latest highlight move. It is -1 until the first move starts, and
	/// WaitToMoveSelected uses it to cancel an unfinished tween before starting another.
	/// </summary>
	int idAnimMoveMenuSelected = -1;


	public void ShowTut ()
	{
	}
	//===========================================================================================//
	public void SetCoin (int quantityCoin)
	{
		txtQuantityCoin.text = quantityCoin.ToString ();
	}

	public void SetCoin ()
	{
		txtQuantityCoin.text = GameManager.instance.data.profile.coin.ToString ();
	}

	public void SetDiamond (int quantityDiamond)
	{
		txtQuantityDiamond.text = quantityDiamond.ToString ();
	}
	
	public void SetDiamond ()
	{
		txtQuantityDiamond.text = GameManager.instance.data.profile.diamond.ToString ();
	}

	//===========================================================================================//
	void ClickAddCoin ()
	{

		SoundManager.instance.PlayFxSound ("Button");
		// Shop opening is blocked during any of these four tutorial steps, but the button sound
		// has already played by this point.
		if (Tutorials.instance.isTutorialOpenBox || Tutorials.instance.isTutorialUpGradePowerupCard || Tutorials.instance.isTutorialUpgradeHero || Tutorials.instance.isTutorialUseItem) {
			return;
		}

		// SceneUIController's isNoBack flag also keeps the shop from opening.
		if (SceneUIController.instance.isNoBack)
            return;

		SceneUIController.instance.OpenShopCoin ();
	}

	void ClickAddDiamond ()
	{
		if (Tutorials.instance.isTutorialOpenBox || Tutorials.instance.isTutorialUpGradePowerupCard || Tutorials.instance.isTutorialUpgradeHero || Tutorials.instance.isTutorialUseItem) {
			return;
		}

		if (SceneUIController.instance.isNoBack)
            return;

		SceneUIController.instance.OpenShopDiamond ();
		

		// Here the sound plays only after the shop opens, while ClickAddCoin plays it before any
		// check.
		SoundManager.instance.PlayFxSound ("Button");
	}

	void ClickProfile ()
	{

		SceneUIController.instance.OpenCanvasProfile ();
	}
	//===========================================================================================//
	public void SetExpLobby (int curent, int next)
	{
		txtExp.text = curent.ToString () + "/" + next.ToString ();
		// Fill is the ratio current over next, so 30 of 120 gives 0.25. The float cast keeps
		// integer division from truncating the result to 0.
		expProgress.fillAmount = curent / (float)next;
		// The level shown comes from the profile, not from the arguments.
		SetLevelUser (GameManager.instance.data.profile.level);
	}

	public void SetLevelUser (int level)
	{
		txtLevel.text = level.ToString ();
	}

	public void SetlayoutName (string strName)
	{
		txtName.text = strName;
	}

	//===========================================================================================//

	public void ClickShop ()
	{
		// The shop stays reachable during the open-box tutorial. Each tab handler blocks its own
		// set of tutorial flags.
		if (Tutorials.instance.isTutorialUpgradeHero || Tutorials.instance.isTutorialUpGradePowerupCard || Tutorials.instance.isTutorialUseItem ) {
			return;
		}
		if (SceneUIController.instance.canvasShop.activeSelf) {
			return;
		}
		SceneUIController.instance.CloseALl ();
		SceneUIController.instance.OpenCanvasShop ();
	}

	public void ClickInventory ()
	{
		if (Tutorials.instance.isTutorialOpenBox || Tutorials.instance.isTutorialUseItem) {
			return;
		}
		if (SceneUIController.instance.canvasInventory.activeSelf) {
			return;
		}
		SceneUIController.instance.CloseALl ();
		SceneUIController.instance.OpenCanvasInventory ();
	}

	public void ClickFriend ()
	{
		if (Tutorials.instance.isTutorialOpenBox || Tutorials.instance.isTutorialUpGradePowerupCard || Tutorials.instance.isTutorialUpgradeHero) {
			return;
		}
		if (SceneUIController.instance.canvasFriend.activeSelf) {
			return;
		}
		SceneUIController.instance.CloseALl ();
		SceneUIController.instance.OpenCanvasFriend ();
	}

	public void ClickFight ()
	{
		if (Tutorials.instance.isTutorialOpenBox || Tutorials.instance.isTutorialUpGradePowerupCard || Tutorials.instance.isTutorialUpgradeHero || Tutorials.instance.isTutorialUseItem) {
			return;
		}

		if (SceneUIController.instance.canvasLobbyBody.activeSelf) {
			return;
		}

		SceneUIController.instance.CloseALl ();
		SceneUIController.instance.OpenCanvasBodyLobby ();
	}
	//===========================================================================================//
	public void ClickBtMenuRight (ElementBtLobby.ButtonMenuLobby type)
	{
		// Reselecting the current tab does nothing, except BATTLE, which passes through and reruns
		// the toggle, the highlight move and ClickFight.
		if (menuCurrent == type && menuCurrent != ElementBtLobby.ButtonMenuLobby.BATTLE) {
			return;
		}
		// The highlight state changes before the handler's tutorial check, so the left menu shows
		// the new tab even when that handler returns early.
		listBtMenus [(int)menuCurrent].SetAction (false);

		menuCurrent = type;
		listBtMenus [(int)menuCurrent].SetAction (true);

		StartCoroutine (WaitToMoveSelected ());
		// CARD plays no button sound here, and enum values other than these four fall through
		// without action.
		switch (type) {
		case ElementBtLobby.ButtonMenuLobby.BATTLE:
			ClickFight ();
			SoundManager.instance.PlayFxSound ("Button");
			break;
		case ElementBtLobby.ButtonMenuLobby.CARD:
			ClickInventory ();
			break;
		case ElementBtLobby.ButtonMenuLobby.SHOP:
			ClickShop ();
			SoundManager.instance.PlayFxSound ("Button");
			break;
		case ElementBtLobby.ButtonMenuLobby.FRIEND:
			ClickFriend ();
			SoundManager.instance.PlayFxSound ("Button");
			break;
		
		}
	}

	//===========================================================================================//
	public void SetNoteUpgrades ()
	{

		// Shows the upgrade marker only while the inventory data reports new upgrades.
		objUpgradeNote.SetActive (SceneUIController.instance.dataInventory.CheckNewUpgrades ());
	}

	//====================================================================================//
	IEnumerator WaitToMoveSelected ()
	{
		// After 0.01 seconds, any highlight tween still running is cancelled, so two moves never
		// compete for objMenuSelected's position.
		yield return new WaitForSeconds (0.01f);
		if (LeanTween.isTweening (idAnimMoveMenuSelected)) {
			LeanTween.cancel (idAnimMoveMenuSelected);
		}
		// Only Y is tweened, to the selected button's local Y, over secondMenuSelectedMove seconds
		// with the ease chosen in the inspector.
		idAnimMoveMenuSelected = LeanTween.moveLocalY (objMenuSelected, listBtMenus [(int)menuCurrent].transform.localPosition.y, secondMenuSelectedMove).setEase (ltMenuSelectedType).id;
	}

	IEnumerator WaitToSetSizeSelected ()
	{
		yield return new WaitForSeconds (0.01f);
		var trans = objMenuSelected.GetComponent<RectTransform> ();
		Debug.LogWarning ("listBtMenus[0].GetComponent<RectTransform>().sizeDelta.y " + listBtMenus [(int)menuCurrent].GetComponent<RectTransform> ().sizeDelta.y);
		// The highlight keeps its width and takes the selected button's height plus 15, so an
		// 80-high button gives 95. It is then placed at the button's local position with no tween.
		trans.sizeDelta = new Vector2 (trans.sizeDelta.x, listBtMenus [(int)menuCurrent].GetComponent<RectTransform> ().sizeDelta.y + 15f);
		trans.localPosition = listBtMenus [(int)menuCurrent].GetComponent<RectTransform> ().localPosition;
	}

}
