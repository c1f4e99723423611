/*
 * Button handlers for the end-of-match screen: replay, next campaign level, share, back to the
 * lobby or map selection, and leaving a PVP room. Every handler except ClickLeaveRoom does nothing
 * while GameManager reports a video playing. Handlers that resume play or change scene first reset
 * Time.timeScale to 1.
 */
using UnityEngine;
using System.Collections.Generic;
public class EventClickButtonComplete : MonoBehaviour {
	bool CheckDisableClick () {
		return GameManager.instance.isWatchingVideo == true;
	}
	public void Replay () {
		if (CheckDisableClick ()) {
			return;
		}
		Time.timeScale = 1;
		if (GameManager.instance.type_Mode == TYPE_MODE.PVE) {
			GAManager.TrackEvent ("PVE_End", "Rematch");
			// A PVE rematch resends the current hero, bomb style, bomb effect and skin with mode
			// 1; the hero id is converted to the server's numbering.
			PVEOutbound pveOutbound = new PVEOutbound ();
			pveOutbound.mode = 1;
			pveOutbound.heroID = Config.ConvertIdHeroClientToServer ((int)GameManager.instance.typePlayer);
			pveOutbound.bombstyleID = GameManager.instance.idStyleBombHero;
			pveOutbound.bombfxID = GameManager.instance.idFXbombHero;
			pveOutbound.skinID = GameManager.instance.idSkinHero;
			pveOutbound.listItem = new List<int> ();
			pveOutbound.listPowerup = new List<int> ();
			// Only the first three slots of each loadout list are read; a -1 slot is empty and
			// skipped, so the sent lists can hold fewer than three ids.
			for (int i = 0; i < 3; i++) {
				if (GameManager.instance.listIndexItemPlayer [i] != -1) {
					pveOutbound.listItem.Add (GameManager.instance.listIndexItemPlayer [i]);
				}
				if (GameManager.instance.listIndexPowerup [i] != -1) {
					pveOutbound.listPowerup.Add (GameManager.instance.listIndexPowerup [i]);
				}
			}
			GameManager.instance.gameConnector.requestServer.PVE (pveOutbound);
		} else {
			// Other modes replay by reloading the same campaign level, since levelCamp is left
			// unchanged.
			GameManager.instance.GetDataCampaign ();
		}
	}
	public void NextLevel () {
		if (CheckDisableClick ()) {
			return;
		}
		if (GameManager.instance.data.profile.listCampaign.Count == 0) {
			GAManager.TrackEvent ("Tutorial", "Tut_Gameplay_010");
		}
		// levelCamp is zero-based (other screens show levelCamp + 1); above 38 no level is loaded
		// and a notice is shown instead.
		if (GameManager.instance.levelCamp > 38) {
			DialogBehaviour.Instance.ShowDialog ("System", "Next level coming soon!");
		} else {
			Time.timeScale = 1;
			// Incremented before GetDataCampaign so that the request loads the next level.
			GameManager.instance.levelCamp++;
			GameManager.instance.GetDataCampaign ();
		}
	}
	public void ShareFacebook () {
		if (CheckDisableClick ()) {
			return;
		}
		FacebookManager.Instance.ShowPanelShare ();
	}
	public void Home () {
		if (CheckDisableClick ()) {
			return;
		}
		Time.timeScale = 1;
		GameManager.instance.isChooseMap = false;
		SceneFading.Instance.LoadLevelAsync ("UILobbyLanII");
		if (GameManager.instance.type_Mode == TYPE_MODE.PVE) {
			GAManager.TrackEvent ("PVE_Gameplay", "Home");
		}
		if (GameManager.instance.isSceneTutorial) {
			GAManager.TrackEvent ("Tutorial", "Shop", "Click_home");
		}
	}
	public void ChooseMap () {
		if (CheckDisableClick ()) {
			return;
		}
		Time.timeScale = 1;
		GameManager.instance.isChooseMap = true;
		SceneFading.Instance.LoadLevelAsync ("UILobbyLanII");
	}
	public void ClickLeaveRoom () {
		GameManager.instance.gameConnector.roomPVPProtocol.ClickLeaveRoom ();
	}
}
