/*
 * Runs the hero and loadout selection screen shown before a campaign, PvE or PvP game. Active
 * builds one button per hero in the profile's hero list, then selects the hero stored in
 * GameManager. Picking a hero calls ChooseHero, which copies that hero's saved skin, bomb style,
 * bomb effect, three items and three power-up cards from the user profile into GameManager through
 * Reset, then refreshes the slot widgets and the shared 3D model. The SetActive methods hand one
 * slot to the shared card picker. Play reads the loadout now in GameManager and sends a PvE or PvP
 * request, or loads campaign data, then logs analytics events.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using System;

public class UIChooseHeroCampaign : MonoBehaviour {
	public Transform transListHero;
	public GameObject prefabElementHeroCampaign;
	public InfoHeroCampaign infoHero;
	public GameObject gBackground;
	/// <summary>
	/// Hero buttons keyed by client hero id, the result of Config.ConvertIdHeroServerToClient.
	/// Active creates it on first use, so it is null until then.
	/// </summary>
	public Dictionary<int, ElementHeroCampaign> listElementHeroCampaign;

	/// <summary>
	/// Item slot widgets. Reset and CheckNewCard index slots 0 to 2 directly, so this array needs
	/// at least three entries; listInfoPowerupCardSelect has the same requirement.
	/// </summary>
	public InfoItemSelect[] listInfoItemSelect;
	public InfoItemSelect[] listInfoPowerupCardSelect;
	public InfoItemSelect bombStyleSelect;
	public InfoItemSelect bombFxSelect;
	public InfoItemSelect skinSelect;

	public ChooseCard panelSelectCard;

	public Transform panelModelHero;

	/// <summary>
	/// Set to true each time a picker is opened from this screen; nothing in this class sets it
	/// back to false.
	/// </summary>
	public bool isChooseCard;
	public Sprite sprButtonEquip;
	public Sprite sprButtonUnEquip;

	public GameObject btTut;
	public GameObject btPlay;

	private bool isActive;

	/// <summary>
	/// Skin id last passed to ShowHero.
	/// </summary>
	private int idSkinCurrent = -1;
	private int idTemp;
	/// <summary>
	/// Whitelist used by CheckItemPVE: in PvP or mode 0, only item ids listed here count as usable.
	/// </summary>
	public int[] indexItemInPve = new int[] { 18, 26, 23, 21, 22, 20 };

	/// <summary>
	/// Blacklist used by CheckPowerupPVE: in PvP or mode 0, power-up ids listed here count as
	/// unusable.
	/// </summary>
	public int[] indexPowerupWithOutPve = new int[] { 73, 74, 75, 76, 77, 78, 79, 80, 81 };

	/// <summary>
	/// Hero whose loadout and model are on screen. ChooseHero returns early when the clicked hero
	/// equals it, and Active sets it to NULL so the next ChooseHero always does a full refresh.
	/// </summary>
	private TYPE_PLAYER_HEROS typePlayerCurrent = TYPE_PLAYER_HEROS.NULL;
	/// <summary>
	/// Number of profile heroes that already have a button. It bounds the loop in ResetSelect and
	/// lets Active build buttons only for heroes added since the last call.
	/// </summary>
	private int tempQuantityHero;

	/// <summary>
	/// index is the item slot number, 0 to 2. That slot's widget is passed to the picker so the
	/// chosen card can be written back into it.
	/// </summary>
	public void SetActiveListItem(int index)
	{
		SoundManager.instance.PlayFxSound("Button");
		isChooseCard = true;
		panelSelectCard.ActiveItem(index, listInfoItemSelect[index]);
	}

	public void SetActiveListPowerCard(int index)
	{
		SoundManager.instance.PlayFxSound("Button");
		isChooseCard = true;
		panelSelectCard.ActivePowerupCard(index, listInfoPowerupCardSelect[index]);
	}

	/// <summary>
	/// Heroes of enum value 0 or DEFAULT_BOY have no costume, so a message dialog opens instead of
	/// the skin picker and isChooseCard is left unchanged.
	/// </summary>
	public void SetActiveSkin()
	{
		SoundManager.instance.PlayFxSound("Button");

		if (GameManager.instance.typePlayer == 0 || GameManager.instance.typePlayer == TYPE_PLAYER_HEROS.DEFAULT_BOY)
		{
			DialogBehaviour.Instance.ShowDialog("MESSAGE", "Default hero doesn't have a costume");
		}
		else
		{
			isChooseCard = true;
			panelSelectCard.ActiveSkin(skinSelect);
		}
	}

	public void SetActiveBombStyle()
	{
		SoundManager.instance.PlayFxSound("Button");
		isChooseCard = true;
		panelSelectCard.ActiveBombStyle(bombStyleSelect);
	}

	public void SetActiveBombFx()
	{
		SoundManager.instance.PlayFxSound("Button");
		isChooseCard = true;
		panelSelectCard.ActiveBombFX(bombFxSelect);
	}

	/// <summary>
	/// idHeroClient is a client hero id and must be a key of listElementHeroCampaign, or the
	/// dictionary indexer throws. typePlayer is written before the early return, so clicking the
	/// already shown hero changes nothing else.
	/// </summary>
	void ChooseHero(int idHeroClient)
	{
		GameManager.instance.typePlayer = (TYPE_PLAYER_HEROS)idHeroClient;
		
		if (typePlayerCurrent == GameManager.instance.typePlayer)
			return;
		// Borders are cleared on every button first, so only the new hero's border stays lit.
		ResetSelect ();
		listElementHeroCampaign [idHeroClient].imgBorder.enabled = true;

		// For client ids above 1, selecting the hero hides its "new" marker and sets the stored
		// new-hero marker back to 0.
		if (idHeroClient > 1) {
			if (listElementHeroCampaign [idHeroClient].imgNew.activeInHierarchy) {
				listElementHeroCampaign [idHeroClient].imgNew.SetActive (false);
			}
			UIPlayerPref.SetUINewHero (0);
		}
		// Reset must run before ShowHero, because ShowHero reads GameManager.idSkinHero, which
		// Reset has just loaded for this hero.
		Reset (Config.ConvertIdHeroClientToHeroSave ((int)GameManager.instance.typePlayer));
		ShowHero (GameManager.instance.typePlayer, GameManager.instance.idSkinHero);
		infoHero.SetInfoPowerup();
		infoHero.SetInfo (Config.ConvertIdHeroClientToServer (idHeroClient));
		// Called after the hero changes, because the skin "new" marker depends on
		// GameManager.typePlayer.
		SceneUIController.instance.chooseHeroCampaign.CheckNewCard ();
		ProfileManager.userProfile.idPlayer.Set ((int)GameManager.instance.typePlayer);
	}

	/// <summary>
	/// Recording typePlayer in typePlayerCurrent is what lets a later ChooseHero for the same hero
	/// return early. The model is shown with the server hero id.
	/// </summary>
	public void ShowHero(TYPE_PLAYER_HEROS typePlayer, int idSkin)
	{		
		idSkinCurrent = idSkin;
		typePlayerCurrent = typePlayer;
		SceneUIController.instance.dataModelHero.ShowModelHero (Config.ConvertIdHeroClientToServer ((int)typePlayer), idSkin);
	}

	/// <summary>
	/// Walks the first tempQuantityHero profile heroes and turns each server id into the client key
	/// of its button.
	/// </summary>
	private void ResetSelect()
	{
		for (int i = 0; i < tempQuantityHero; i++) {
			listElementHeroCampaign[Config.ConvertIdHeroServerToClient(GameManager.instance.data.profile.listHero[i].id )].imgBorder.enabled = false;
		}
	}

	/// <summary>
	/// In PvP or mode 0 an item passes only if it is on the indexItemInPve list; every other mode
	/// accepts any id. For example, in PvP an id of 18 returns true and an id of 19 returns false.
	/// </summary>
	public bool CheckItemPVE(int idItem)
	{
		if (GameManager.instance.type_Mode == TYPE_MODE.PVP || GameManager.instance.type_Mode == 0) {
			for (int i = 0; i < indexItemInPve.Length; i++) {
				if (idItem == indexItemInPve [i]) {
					return true;
				}
			}
			return false;
		} else
			return true;
	}

	/// <summary>
	/// The opposite of CheckItemPVE: in PvP or mode 0 a power-up passes unless it is on
	/// indexPowerupWithOutPve. For example, 73 returns false and 72 returns true. Other modes
	/// accept any id.
	/// </summary>
	public bool CheckPowerupPVE(int idPowerup)
	{
		if (GameManager.instance.type_Mode == TYPE_MODE.PVP || GameManager.instance.type_Mode == 0) {
			for (int i = 0; i < indexPowerupWithOutPve.Length; i++) {
				if (idPowerup == indexPowerupWithOutPve [i]) {
					return false;
				}
			}
			return true;
		} else
			return true;
	}

	/// <summary>
	/// idHeroSave indexes the profile's per-hero save arrays. The saved ids are copied into
	/// GameManager first, then each slot widget shows its icon only if the id is not -1 and the
	/// profile owns it. Items and power-ups must also pass the mode check. Otherwise the icon panel
	/// is hidden and isSelected is cleared. A hidden slot's id is still kept in GameManager.
	/// </summary>
	void Reset(int idHeroSave)
	{
		GameManager.instance.idSkinHero = (int)ProfileManager.userProfile.idSkinHero [idHeroSave];
		GameManager.instance.idStyleBombHero = (int)ProfileManager.userProfile.idBombStyle [idHeroSave];
		GameManager.instance.idFXbombHero = (int)ProfileManager.userProfile.idBombFx [idHeroSave];
		GameManager.instance.listIndexItemPlayer [0] = (int)ProfileManager.userProfile.idItem1 [idHeroSave];
		GameManager.instance.listIndexItemPlayer [1] = (int)ProfileManager.userProfile.idItem2 [idHeroSave];
		GameManager.instance.listIndexItemPlayer [2] = (int)ProfileManager.userProfile.idItem3 [idHeroSave];
		GameManager.instance.listIndexPowerup [0] = (int)ProfileManager.userProfile.idPowerupCard1 [idHeroSave];
		GameManager.instance.listIndexPowerup [1] = (int)ProfileManager.userProfile.idPowerupCard2 [idHeroSave];
		GameManager.instance.listIndexPowerup [2] = (int)ProfileManager.userProfile.idPowerupCard3 [idHeroSave];
		// -1 marks an empty slot.
		if (GameManager.instance.idSkinHero == -1) {
			skinSelect.panelIcon.SetActive (false);
			skinSelect.isSelected = false;
		}
		else if (GameManager.instance.data.profile.CheckContainItem (GameManager.instance.idSkinHero)) {
			skinSelect.panelIcon.SetActive (true);
			skinSelect.isSelected = true;
			// The skin icon comes from GetIconHero using the skin id itself.
			skinSelect.icon.sprite = GameManager.instance.data.GetIconHero (GameManager.instance.idSkinHero);
		}
		else
		{
			skinSelect.panelIcon.SetActive (false);
			skinSelect.isSelected = false;
		}

		if (GameManager.instance.idStyleBombHero == -1) {
			bombStyleSelect.panelIcon.SetActive (false);
			bombStyleSelect.isSelected = false;
		}
		else if (GameManager.instance.data.profile.CheckContainItem (GameManager.instance.idStyleBombHero)) {
			bombStyleSelect.panelIcon.SetActive (true);
			bombStyleSelect.isSelected = true;
			// ConvertId.BombStyle turns the stored id into an index in listIconBombStyle; bomb
			// effects use ConvertId.BombFX in the same way.
			bombStyleSelect.icon.sprite = GameManager.instance.data.listIconBombStyle [ConvertId.BombStyle (GameManager.instance.idStyleBombHero)];
		}
		else
		{
			bombStyleSelect.panelIcon.SetActive (false);
			bombStyleSelect.isSelected = false;
		}

		if (GameManager.instance.idFXbombHero == -1) {
			bombFxSelect.panelIcon.SetActive (false);
			bombFxSelect.isSelected = false;
		}
		else if (GameManager.instance.data.profile.CheckContainItem (GameManager.instance.idFXbombHero)) {
			bombFxSelect.panelIcon.SetActive (true);
			bombFxSelect.isSelected = true;
			bombFxSelect.icon.sprite = GameManager.instance.data.listIconBombFX [ConvertId.BombFX (GameManager.instance.idFXbombHero)];
		}
		else
		{
			bombFxSelect.panelIcon.SetActive (false);
			bombFxSelect.isSelected = false;
		}

		//kiem tra item co trong pve khong

			if (GameManager.instance.listIndexItemPlayer [0] == -1) {
				listInfoItemSelect [0].panelIcon.SetActive (false);
				listInfoItemSelect [0].isSelected = false;
			} else if (GameManager.instance.data.profile.CheckContainItem (GameManager.instance.listIndexItemPlayer [0]) && CheckItemPVE (GameManager.instance.listIndexItemPlayer [0])) {
				listInfoItemSelect [0].panelIcon.SetActive (true);
				// idItem is written only when the slot is shown; a hidden slot keeps whatever
				// idItem it had before.
				listInfoItemSelect [0].idItem = GameManager.instance.listIndexItemPlayer [0];
				listInfoItemSelect [0].isSelected = true;
				listInfoItemSelect [0].icon.sprite = GameManager.instance.data.listIconItem [ConvertId.Item (GameManager.instance.listIndexItemPlayer [0])];
			} else {
				listInfoItemSelect [0].panelIcon.SetActive (false);
				listInfoItemSelect [0].isSelected = false;
			}

			if (GameManager.instance.listIndexItemPlayer [1] == -1) {
				listInfoItemSelect [1].panelIcon.SetActive (false);
				listInfoItemSelect [1].isSelected = false;
			} else if (GameManager.instance.data.profile.CheckContainItem (GameManager.instance.listIndexItemPlayer [1]) && CheckItemPVE (GameManager.instance.listIndexItemPlayer [1])) {
				listInfoItemSelect [1].panelIcon.SetActive (true);
				listInfoItemSelect [1].idItem = GameManager.instance.listIndexItemPlayer [1];
				listInfoItemSelect [1].isSelected = true;
				listInfoItemSelect [1].icon.sprite = GameManager.instance.data.listIconItem [ConvertId.Item (GameManager.instance.listIndexItemPlayer [1])];
			} else {
				listInfoItemSelect [1].panelIcon.SetActive (false);
				listInfoItemSelect [1].isSelected = false;
			}

			if (GameManager.instance.listIndexItemPlayer [2] == -1) {
				listInfoItemSelect [2].panelIcon.SetActive (false);
				listInfoItemSelect [2].isSelected = false;
			} else if (GameManager.instance.data.profile.CheckContainItem (GameManager.instance.listIndexItemPlayer [2]) && CheckItemPVE (GameManager.instance.listIndexItemPlayer [2])) {
				listInfoItemSelect [2].panelIcon.SetActive (true);
				listInfoItemSelect [2].idItem = GameManager.instance.listIndexItemPlayer [2];
				listInfoItemSelect [2].isSelected = true;
				listInfoItemSelect [2].icon.sprite = GameManager.instance.data.listIconItem [ConvertId.Item (GameManager.instance.listIndexItemPlayer [2])];
			} else {
				listInfoItemSelect [2].panelIcon.SetActive (false);
				listInfoItemSelect [2].isSelected = false;
			}

			if (GameManager.instance.listIndexPowerup [0] == -1) {
				listInfoPowerupCardSelect [0].panelIcon.SetActive (false);
				listInfoPowerupCardSelect [0].isSelected = false;
			} else if (GameManager.instance.data.profile.CheckContainItem (GameManager.instance.listIndexPowerup [0]) && CheckPowerupPVE (GameManager.instance.listIndexPowerup [0])) {
				listInfoPowerupCardSelect [0].panelIcon.SetActive (true);
				listInfoPowerupCardSelect [0].idItem = GameManager.instance.listIndexPowerup [0];
				listInfoPowerupCardSelect [0].isSelected = true;
				listInfoPowerupCardSelect [0].icon.sprite = GameManager.instance.data.listIconPowerUpcard [ConvertId.Powerup (GameManager.instance.listIndexPowerup [0])];
			} else {
				listInfoPowerupCardSelect [0].panelIcon.SetActive (false);
				listInfoPowerupCardSelect [0].isSelected = false;
			}

			if (GameManager.instance.listIndexPowerup [1] == -1) {
				listInfoPowerupCardSelect [1].panelIcon.SetActive (false);
				listInfoPowerupCardSelect [1].isSelected = false;
			} else if (GameManager.instance.data.profile.CheckContainItem (GameManager.instance.listIndexPowerup [1]) && CheckPowerupPVE (GameManager.instance.listIndexPowerup [1])) {
				listInfoPowerupCardSelect [1].panelIcon.SetActive (true);
				listInfoPowerupCardSelect [1].isSelected = true;
				listInfoPowerupCardSelect [1].idItem = GameManager.instance.listIndexPowerup [1];
				listInfoPowerupCardSelect [1].icon.sprite = GameManager.instance.data.listIconPowerUpcard [ConvertId.Powerup (GameManager.instance.listIndexPowerup [1])];
			} else {
				listInfoPowerupCardSelect [1].panelIcon.SetActive (false);
				listInfoPowerupCardSelect [1].isSelected = false;
			}

			if (GameManager.instance.listIndexPowerup [2] == -1) {
				listInfoPowerupCardSelect [2].panelIcon.SetActive (false);
				listInfoPowerupCardSelect [2].isSelected = false;
			} else if (GameManager.instance.data.profile.CheckContainItem (GameManager.instance.listIndexPowerup [2]) && CheckPowerupPVE (GameManager.instance.listIndexPowerup [2])) {
				listInfoPowerupCardSelect [2].panelIcon.SetActive (true);
				listInfoPowerupCardSelect [2].idItem = GameManager.instance.listIndexPowerup [2];
				listInfoPowerupCardSelect [2].isSelected = true;
				listInfoPowerupCardSelect [2].icon.sprite = GameManager.instance.data.listIconPowerUpcard [ConvertId.Powerup (GameManager.instance.listIndexPowerup [2])];
			} else {
				listInfoPowerupCardSelect [2].panelIcon.SetActive (false);
				listInfoPowerupCardSelect [2].isSelected = false;
			}
	}

	/// <summary>
	/// Dispatches on the current mode. Any mode outside PVE, CAMPAIGN and PVP, including 0, does
	/// nothing.
	/// </summary>
	public void Play()
	{
		switch (GameManager.instance.type_Mode) {
		case TYPE_MODE.PVE:
			PlayModePVE ();
			break;
		case TYPE_MODE.CAMPAIGN:
			PlayModeCampaign ();
			break;
		case TYPE_MODE.PVP:
			PlayModePVP ();
			break;
		}
	}

	/// <summary>
	/// Builds the PvE request from GameManager. Empty slots (-1) are skipped, so each list holds
	/// zero to three ids. For example, listIndexItemPlayer {18, -1, 26} gives listItem [18, 26].
	/// </summary>
	void PlayModePVE()
	{
		PVEOutbound pve = new PVEOutbound ();
		pve.mode = 1;
		pve.heroID = Config.ConvertIdHeroClientToServer ((int)GameManager.instance.typePlayer);
		pve.bombstyleID = GameManager.instance.idStyleBombHero;
		pve.bombfxID = GameManager.instance.idFXbombHero;
		pve.skinID = GameManager.instance.idSkinHero;
		pve.listItem = new List<int> ();
		pve.listPowerup = new List<int> ();
		for (int i = 0; i < 3; i++) {
			// Items are added whenever they are not -1; power-ups must also still be owned
			// according to CheckContainItem.
			if (GameManager.instance.listIndexItemPlayer [i] != -1) {
				pve.listItem.Add (GameManager.instance.listIndexItemPlayer [i]);
			}
			if (GameManager.instance.listIndexPowerup [i] != -1 && GameManager.instance.data.profile.CheckContainItem (GameManager.instance.listIndexPowerup [i])) {
				pve.listPowerup.Add (GameManager.instance.listIndexPowerup [i]);
			}
		}
		GameManager.instance.gameConnector.requestServer.PVE (pve);
		// Analytics run after the request has been handed to requestServer.
		GAPutPVE ();
	}

	/// <summary>
	/// Builds the PvP equipment with the same rules as PlayModePVE and sends it as a room join
	/// request. The analytics event uses GameManager.modePVP.
	/// </summary>
	void PlayModePVP()
	{
		RoomPVPOutbound pvp = new RoomPVPOutbound ();
		pvp.mode = 1;
		pvp.pvpEquipped = new PVPEquipped ();
		pvp.pvpEquipped.hero = Config.ConvertIdHeroClientToServer ((int)GameManager.instance.typePlayer);
		pvp.pvpEquipped.bomb = GameManager.instance.idStyleBombHero;
		pvp.pvpEquipped.effect = GameManager.instance.idFXbombHero;
		pvp.pvpEquipped.skin = GameManager.instance.idSkinHero;
		pvp.pvpEquipped.items = new List<int> ();
		pvp.pvpEquipped.powerUps = new List<int> ();
		for (int i = 0; i < 3; i++) {
			if (GameManager.instance.listIndexItemPlayer [i] != -1) {
				pvp.pvpEquipped.items.Add (GameManager.instance.listIndexItemPlayer [i]);
			}
			if (GameManager.instance.listIndexPowerup [i] != -1 && GameManager.instance.data.profile.CheckContainItem (GameManager.instance.listIndexPowerup [i])) {
				pvp.pvpEquipped.powerUps.Add (GameManager.instance.listIndexPowerup [i]);
			}
		}
		GameManager.instance.gameConnector.roomPVPProtocol.JoinRoomRequest (pvp);
		GAPutChoseModePVP (GameManager.instance.modePVP);
	}

	/// <summary>
	/// Campaign mode sends no loadout here; it asks GameManager for campaign data and then logs the
	/// map and hero.
	/// </summary>
	void PlayModeCampaign()
	{
			GameManager.instance.GetDataCampaign ();
			GAPutCampaign ();
	}

	public void Back()
	{
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Mode 0 returns to the lobby; every other mode returns to the campaign map chooser. The
	/// screen is then closed and the shared hero model is reset.
	/// </summary>
	public void ClickClose()
	{
		if (GameManager.instance.type_Mode == 0) {
			SceneUIController.instance.OpenCanvasBodyLobby ();
		} else {
			SceneUIController.instance.OpenCampaignChoseMap ();
		}
		SceneUIController.instance.CloseChooseHeroCampain ();
		SceneUIController.instance.dataModelHero.ResetModelHero ();
	}

	/// <summary>
	/// Must be called to open the screen. Markers are refreshed, the shared model is reset and
	/// moved under panelModelHero (false keeps its local transform), missing hero buttons are
	/// built, and the current hero is reselected.
	/// </summary>
	public void Active(bool isShowBackground)
	{
		CheckNewCard ();
		isActive = true;
		gBackground.SetActive (isShowBackground);
		SceneUIController.instance.dataModelHero.ResetModelHero ();
		SceneUIController.instance.dataModelHero.transform.SetParent(panelModelHero, false);
		if (listElementHeroCampaign == null) {
			listElementHeroCampaign = new Dictionary<int, ElementHeroCampaign> ();
		}
		// Buttons are only ever added, from index tempQuantityHero onward. With 1 button built and
		// 3 heroes in the profile, buttons for indexes 1 and 2 are created. If the list is
		// shorter, no button is removed and only the counter drops.
		if (tempQuantityHero != GameManager.instance.data.profile.listHero.Count) {
			for (int i = tempQuantityHero; i < GameManager.instance.data.profile.listHero.Count; i++) {
				// key is declared inside the loop, so each listener captures its own hero id. A
				// second hero with the same client id would make Dictionary.Add throw.
				int key = 0;
				GameObject go = Instantiate (prefabElementHeroCampaign);
				ElementHeroCampaign info = go.GetComponent<ElementHeroCampaign> ();
				info.transform.SetParent (transListHero, false);
				info.setIcon (GameManager.instance.data.profile.listHero [i].id);
				key = Config.ConvertIdHeroServerToClient (GameManager.instance.data.profile.listHero [i].id);
				info.button.onClick.AddListener (() => {
					ChooseHero (key);
				}); // add listener 
				listElementHeroCampaign.Add (key, info);
				
			}
			// Counting the heroes after the loop means the next Active builds only heroes added
			// later.
			tempQuantityHero = GameManager.instance.data.profile.listHero.Count;
		}


		// Clearing the shown hero forces ChooseHero to reload the loadout, even if typePlayer has
		// not changed since the last visit.
		typePlayerCurrent = TYPE_PLAYER_HEROS.NULL;
		ChooseHero ((int)GameManager.instance.typePlayer);
		for (int i = 0; i < tempQuantityHero; i++) {
			// The stored new-hero value is compared with the list position i, not with a hero id.
			// A value of 0 means no new hero, so the hero at position 0 is never marked here.
			if (UIPlayerPref.GetUINewHero () != 0 && UIPlayerPref.GetUINewHero () == i) {
				listElementHeroCampaign [Config.ConvertIdHeroServerToClient (GameManager.instance.data.profile.listHero [i].id)].imgNew.SetActive (true);
			}
		}
		gameObject.SetActive (true);

		// Runs the tutorial step after the screen is active.
		Tutorials.instance.Step4TutMap2 ();
	}

	/// <summary>
	/// Sets the "new" badges from GameManager's counters. Item and power-up badges switch on or off
	/// for all three slots together. The skin badge depends on the selected hero.
	/// </summary>
	public void CheckNewCard()
	{
		// check bombfx

		if(GameManager.instance.numNewBombFx > 0)
			bombFxSelect.g_new.SetActive(true);
		else
			bombFxSelect.g_new.SetActive(false);	

		if(GameManager.instance.numNewBombStyle > 0)
			bombStyleSelect.g_new.SetActive(true);
		else
			bombStyleSelect.g_new.SetActive(false);	



		if(GameManager.instance.numNewBombFx > 0)
			bombFxSelect.g_new.SetActive(true);
		else
			bombFxSelect.g_new.SetActive(false);	





		if(GameManager.instance.numNewItem > 0)
		{
			listInfoItemSelect[0].g_new.SetActive(true);
			listInfoItemSelect[1].g_new.SetActive(true);
			listInfoItemSelect[2].g_new.SetActive(true);
		}
		else
		{
			listInfoItemSelect[0].g_new.SetActive(false);
			listInfoItemSelect[1].g_new.SetActive(false);
			listInfoItemSelect[2].g_new.SetActive(false);
		}

		if(GameManager.instance.numNewPowerupCard > 0)
		{
			listInfoPowerupCardSelect[0].g_new.SetActive(true);
			listInfoPowerupCardSelect[1].g_new.SetActive(true);
			listInfoPowerupCardSelect[2].g_new.SetActive(true);
		}
		else
		{
			listInfoPowerupCardSelect[0].g_new.SetActive(false);
			listInfoPowerupCardSelect[1].g_new.SetActive(false);
			listInfoPowerupCardSelect[2].g_new.SetActive(false);
		}

		// The skin badge is cleared first, so heroes not listed in the switch never show it.
		skinSelect.g_new.SetActive(false);
		switch (GameManager.instance.typePlayer)
		{
		case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA:
			if(GameManager.instance.numNewSkinCaptain > 0)
			{
				skinSelect.g_new.SetActive(true);
			}
			break;
		case TYPE_PLAYER_HEROS.HULK:
			if(GameManager.instance.numNewSkinHulk > 0)
			{
				skinSelect.g_new.SetActive(true);
			}

			break;
		case TYPE_PLAYER_HEROS.HUMAN_TOURCH:
			if(GameManager.instance.numNewSkinHumantorch > 0)
			{
				skinSelect.g_new.SetActive(true);
			}

			break;
		case TYPE_PLAYER_HEROS.IRON_MAN:
				if(GameManager.instance.numNewSkinIron > 0)
				{
					skinSelect.g_new.SetActive(true);
				}
			break;		
		case TYPE_PLAYER_HEROS.WOLVERINE:
			if(GameManager.instance.numNewSkinWolverin > 0)
			{
				skinSelect.g_new.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// Sends PvE analytics: one hero event (none for the two default heroes), then one event each
	/// for the bomb style, bomb effect and skin when they are set, then one event per non-empty
	/// item slot.
	/// </summary>
	public void GAPutPVE()
	{
		switch (GameManager.instance.typePlayer) {
			case TYPE_PLAYER_HEROS.DEFAULT_BOY:
				break;
			case TYPE_PLAYER_HEROS.DEFAULT_GIRL:
				break;
			case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA:
			GAManager.TrackEvent ("PvECharacter", "Mode_005_PvE_Captain");
				break;
			case TYPE_PLAYER_HEROS.IRON_MAN:
			GAManager.TrackEvent ("PvECharacter", "Mode_003_PvE_IronMan");
				break;
			case TYPE_PLAYER_HEROS.WOLVERINE:
			GAManager.TrackEvent ("PvECharacter", "Mode_07_PvE_Wolverine");
				break;
			case TYPE_PLAYER_HEROS.HULK:
			GAManager.TrackEvent ("PvECharacter", "Mode_004_PvE_Hulk");
				break;
			case TYPE_PLAYER_HEROS.HUMAN_TOURCH:
			GAManager.TrackEvent ("PvECharacter", "Mode_06_PvE_HumanTorch");
				break;
			case TYPE_PLAYER_HEROS.WONDER_WOMAN:
			GAManager.TrackEvent ("PvECharacter", "Mode_08_PvE_WolverineWonderWoman");
				break;
			case TYPE_PLAYER_HEROS.SPIDER_MAN:
			GAManager.TrackEvent ("PvECharacter", "Mode_09_PvE_SpiderMan");
				break;
			case TYPE_PLAYER_HEROS.LOKI:
			GAManager.TrackEvent ("PvECharacter", "Mode_10_PvE_Loki");
				break;
			case TYPE_PLAYER_HEROS.HAWKE:
			GAManager.TrackEvent ("PvECharacter", "Mode_11_PvE_Hawkeyes");
				break;
			}
			
			if (GameManager.instance.idStyleBombHero != -1) {
				// The bomb style id is translated through dataInventory.hashMapBomb before the
				// cast, and must be a key there or the lookup throws. The bomb effect id below is
				// cast directly.
				idTemp = SceneUIController.instance.dataInventory.hashMapBomb [GameManager.instance.idStyleBombHero];
				switch ((IndexBombCard)idTemp) {
				case IndexBombCard.ID_BOMB1_MONSTER:
					GAManager.TrackEvent ("PvEBringItems", "Mode_018_PvE_Item");
					break;
				case IndexBombCard.ID_BOMB2_BAT:
					GAManager.TrackEvent ("PvEBringItems", "Mode_019_PvE_Item");
					break;
				case IndexBombCard.ID_BOMB3_SKULL:
					GAManager.TrackEvent ("PvEBringItems", "Mode_020_PvE_Item");
					break;
				case IndexBombCard.ID_BOMB4_PUMPKIN:
					GAManager.TrackEvent ("PvEBringItems", "Mode_021_PvE_Item");
					break;
				case IndexBombCard.ID_BOMB5_CHRISTMAS:
					GAManager.TrackEvent ("PvEBringItems", "Mode_022_PvE_Item");
					break;
				case IndexBombCard.ID_BOMB6_DRAGON_BLUE:
					GAManager.TrackEvent ("PvEBringItems", "Mode_023_PvE_Item");
					break;
				case IndexBombCard.ID_BOMB7_DRAGON_RED:
					GAManager.TrackEvent ("PvEBringItems", "Mode_024_PvE_Item");
					break;
				}
			}
			
			if (GameManager.instance.idFXbombHero != -1) {
				switch ((TypeFXBomb)GameManager.instance.idFXbombHero) {
				case TypeFXBomb.FX_HEART:
					GAManager.TrackEvent ("PvEBringItems", "Mode_026_PvE_Item");
					break;
				case TypeFXBomb.FX_LEAF:
					GAManager.TrackEvent ("PvEBringItems", "Mode_027_PvE_Item");
					break;
				case TypeFXBomb.FX_LIGHTING:
					GAManager.TrackEvent ("PvEBringItems", "Mode_025_PvE_Item");
					break;
				case TypeFXBomb.FX_PURPLE:
					GAManager.TrackEvent ("PvEBringItems", "Mode_028_PvE_Item");
					break;
				case TypeFXBomb.FX_SKULL:
					GAManager.TrackEvent ("PvEBringItems", "Mode_029_PvE_Item");
					break;
				case TypeFXBomb.FX_STAR:
					GAManager.TrackEvent ("PvEBringItems", "Mode_030_PvE_Item");
					break;
				}
			}
			
			if (GameManager.instance.idSkinHero != -1) {
				// The skin id must be a key of hashMapSkinHero; the translated value picks the
				// costume event.
				idTemp = SceneUIController.instance.dataInventory.hashMapSkinHero [GameManager.instance.idSkinHero];
				switch ((IDSkinHeroCard)idTemp) {
				case IDSkinHeroCard.ID_CAPTAIN1:
					GAManager.TrackEvent ("PvECos", "Mode_031_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_CAPTAIN2:
					GAManager.TrackEvent ("PvECos", "Mode_032_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_CAPTAIN3:
					GAManager.TrackEvent ("PvECos", "Mode_033_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_FIRE1:
					GAManager.TrackEvent ("PvECos", "Mode_037_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_FIRE2:
					GAManager.TrackEvent ("PvECos", "Mode_038_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_FIRE3:
					GAManager.TrackEvent ("PvECos", "Mode_039_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_HULK1:
					GAManager.TrackEvent ("PvECos", "Mode_040_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_HULK2:
					GAManager.TrackEvent ("PvECos", "Mode_041_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_HULK3:
					GAManager.TrackEvent ("PvECos", "Mode_042_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_IRON1:
					GAManager.TrackEvent ("PvECos", "Mode_034_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_IRON2:
					GAManager.TrackEvent ("PvECos", "Mode_035_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_IRON3:
					GAManager.TrackEvent ("PvECos", "Mode_036_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_WOLF1:
					GAManager.TrackEvent ("PvECos", "Mode_043_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_WOLF2:
					GAManager.TrackEvent ("PvECos", "Mode_044_PvE_Cos");
					break;
				case IDSkinHeroCard.ID_WOLF3:
					GAManager.TrackEvent ("PvECos", "Mode_045_PvE_Cos");
					break;
				}
			}
			
			// Each non-empty slot logs its own event, so the same item in two slots is logged
			// twice. Ids not in the switch log nothing.
			for (int i = 0; i < 3; i ++) {
				if (GameManager.instance.listIndexItemPlayer [i] != -1) {
					switch ((TypeItemShopServer)GameManager.instance.listIndexItemPlayer [i]) {
					case TypeItemShopServer.BOMB_TIMER:
						GAManager.TrackEvent ("PvEBringItems", "Mode_017_PvE_Item");
						break;
					case TypeItemShopServer.FREEZED:
						GAManager.TrackEvent ("PvEBringItems", "Mode_026_PvE_Item");
						break;
					case TypeItemShopServer.ICE_HAMMER:
						GAManager.TrackEvent ("PvEBringItems", "Mode_024_PvE_Item");
						break;
					case TypeItemShopServer.ITEM_BOMB_ROCKET:
						GAManager.TrackEvent ("PvEBringItems", "Mode_020_PvE_Item");
						break;
					case TypeItemShopServer.ITEM_PUSH_BOMB:
						GAManager.TrackEvent ("PvEBringItems", "Mode_021_PvE_Item");
						break;
					case TypeItemShopServer.MATRIX_POWER:
						GAManager.TrackEvent ("PvEBringItems", "Mode_018_PvE_Item");
						break;
					case TypeItemShopServer.NEEDLE_WATER:
						GAManager.TrackEvent ("PvEBringItems", "Mode_023_PvE_Item");
						break;
					case TypeItemShopServer.SHIELD:
						GAManager.TrackEvent ("PvEBringItems", "Mode_025_PvE_Item");
						break;
					case TypeItemShopServer.THROUGH_WALL:
						GAManager.TrackEvent ("PvEBringItems", "Mode_022_PvE_Item");
						break;
					case TypeItemShopServer.UP_HP:
						GAManager.TrackEvent ("PvEBringItems", "Mode_019_PvE_Item");
						break;
					}
				}
			}
	}

	/// <summary>
	/// The map label is "Map_0" followed by levelCamp + 1. For example, levelCamp 2 with Iron Man
	/// logs "Map_03_Char_01_Iron". Both default heroes share one label.
	/// </summary>
	public void GAPutCampaign()
	{
		string temp = "Map_0" + (GameManager.instance.levelCamp + 1).ToString();
		switch (GameManager.instance.typePlayer) {
		case TYPE_PLAYER_HEROS.DEFAULT_BOY:
			GAManager.TrackEvent ("CampaignHeros", temp + "_Char_00_Default");
			break;
		case TYPE_PLAYER_HEROS.DEFAULT_GIRL:
			GAManager.TrackEvent ("CampaignHeros", temp + "_Char_00_Default");
			break;
		case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA:
			GAManager.TrackEvent ("CampaignHeros", temp + "_Char_03_Cap");
			break;
		case TYPE_PLAYER_HEROS.IRON_MAN:
			GAManager.TrackEvent ("CampaignHeros", temp + "_Char_01_Iron");
			break;
		case TYPE_PLAYER_HEROS.HULK:
			GAManager.TrackEvent ("CampaignHeros", temp + "_Char_02_Hulk");
			break;
		case TYPE_PLAYER_HEROS.HUMAN_TOURCH:
			GAManager.TrackEvent ("CampaignHeros", temp + "_Char_04_Torch");
			break;
		case TYPE_PLAYER_HEROS.WOLVERINE:
			GAManager.TrackEvent ("CampaignHeros", temp + "_Char_05_Wolve");
			break;
		case TYPE_PLAYER_HEROS.LOKI:
			GAManager.TrackEvent ("CampaignHeros", temp + "_Char_08_Loki");
			break;
		case TYPE_PLAYER_HEROS.SPIDER_MAN:
			GAManager.TrackEvent ("CampaignHeros", temp + "_Char_07_Spider");
			break;
		case TYPE_PLAYER_HEROS.WONDER_WOMAN:
			GAManager.TrackEvent ("CampaignHeros", temp + "_Char_06_Wonder");
			break;
		case TYPE_PLAYER_HEROS.HAWKE:
			GAManager.TrackEvent ("CampaignHeros", temp + "_Char_09_Hawk");
			break;
		}
	}

	/// <summary>
	/// mode is compared with the PvPMode values as ints. Only solo 1vs1 and free-for-all log an
	/// event; any other value logs nothing.
	/// </summary>
	public void GAPutChoseModePVP(int mode)
	{
		switch (mode) {
		case (int)PvPMode.SINGLE_1vs1:
			GAManager.TrackEvent ("PVP", "Solo", "Choose");
			break;
		case (int)PvPMode.SINGLE_FFA:
			GAManager.TrackEvent ("PVP", "FreeForAll", "Choose");
			break;
		}	
	}
}
