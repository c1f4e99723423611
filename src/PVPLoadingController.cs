/*
 * Runs the matchmaking loading screen. Start sets the static instance, sets grid spacing by player
 * count and fills the player slots, reading either PVP room data or the PVE opponent list
 * depending on the mode. It then starts WaitLoadScene, which after 1.5 seconds loads "Main" in the
 * background. Slot 0 always shows the local player and reads "Loading" until the load reaches 0.9,
 * when it turns "Ready" and the scene is allowed to activate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class PVPLoadingController : MonoBehaviour
{
	public static PVPLoadingController instance;
	[Header("Info Loading")]
	public GameObject panelContent;
	public GameObject uiListPlayer;
	public List<UIPlayerPVPElement> listPlayerJoin;
	public List<Sprite> listHero;
	public GameObject imgVS;
	private Vector2 size4Player;
	private Vector2 size3Player;
	private Vector2 size2Player;
	/// <summary>
	/// In PVP this counts every room player including the local one at index 0; in PVE it counts
	/// only the opponents, and the local player is added on top.
	/// </summary>
	private int numberPlayer;

	void Start()
	{
		instance = this;
		panelContent.SetActive(true);
		// Grid spacing shrinks as players are added, from 30 for two down to -60 for four, where
		// entries overlap.
		size4Player.Set(-60, 0);
		size3Player.Set(-20, 0);
		size2Player.Set(30, 0);

		if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
		{
			numberPlayer = GameManager.instance.data.pvpInfo.listPlayer.Count;
			ActivePlayerJoinRoom();
		}
		else
		{
			numberPlayer = GameManager.instance.infoPVE.listPlayer.Count;
			ActivePlayerJoinRoomPVE();
		}
		GoScenePVP();
		SoundManager.instance.PlayFxSound("Matching", false);
	}

	/// <summary>
	/// Active Player Join Room
	/// </summary>
	public void ActivePlayerJoinRoom()
	{
		// Counts other than 2 to 4 match no case, so the grid keeps its prefab spacing and the VS
		// image stays hidden.
		switch (numberPlayer)
		{
		case 2:
			uiListPlayer.GetComponent<GridLayoutGroup>().spacing = size2Player;
			imgVS.SetActive(true);
			break;
		case 3:
			uiListPlayer.GetComponent<GridLayoutGroup>().spacing = size3Player;
			break;
		case 4:
			uiListPlayer.GetComponent<GridLayoutGroup>().spacing = size4Player;
			break;
		}

		listPlayerJoin[0].txtName.text = GameManager.instance.data.profile.name;
		listPlayerJoin[0].imgHero.sprite = listHero[(int)GameManager.instance.typePlayer];
		listPlayerJoin[0].imgAvatar.sprite = GameManager.instance.data.GetAvatar(GameManager.instance.data.profile.avatarId);
		listPlayerJoin[0].imgFlag.sprite = GameManager.instance.data.GetFlag(GameManager.instance.data.profile.flagId);
		listPlayerJoin[0].txtProgress.text = "Loading";
		// Starts at 1 because room entry 0 is the local player, already filled from the profile
		// above; listPlayerJoin needs at least numberPlayer slots.
		for (var i = 1; i < numberPlayer; i++)
		{
			listPlayerJoin[i].gameObject.SetActive(true);
			listPlayerJoin[i].txtProgress.text = "Ready";
			listPlayerJoin[i].txtName.text = GameManager.instance.data.pvpInfo.listPlayer[i].name;
			listPlayerJoin[i].imgHero.sprite = listHero[Config.ConvertIdHeroServerToClient(GameManager.instance.data.pvpInfo.listPlayer[i].heroID)];
			listPlayerJoin[i].imgAvatar.sprite = GameManager.instance.data.GetAvatar(GameManager.instance.data.pvpInfo.listPlayer[i].idAvatar);
			listPlayerJoin[i].imgFlag.sprite = GameManager.instance.data.GetFlag(GameManager.instance.data.pvpInfo.listPlayer[i].idFlag);
		}
	}

	public void ActivePlayerJoinRoomPVE()
	{
		// Cases are shifted by one from the PVP switch because the local player is not in this
		// count: one opponent means two people on screen, so it takes the two-player layout.
		switch (numberPlayer)
		{
		case 1:
			uiListPlayer.GetComponent<GridLayoutGroup>().spacing = size2Player;
			imgVS.SetActive(true);
			break;
		case 2:
			uiListPlayer.GetComponent<GridLayoutGroup>().spacing = size3Player;
			break;
		case 3:
			uiListPlayer.GetComponent<GridLayoutGroup>().spacing = size4Player;
			break;
		}

		listPlayerJoin[0].txtName.text = GameManager.instance.data.profile.name;
		listPlayerJoin[0].imgHero.sprite = listHero[(int)GameManager.instance.typePlayer];
		listPlayerJoin[0].imgAvatar.sprite = GameManager.instance.data.GetAvatar(GameManager.instance.data.profile.avatarId);
		listPlayerJoin[0].imgFlag.sprite = GameManager.instance.data.GetFlag(GameManager.instance.data.profile.flagId);
		listPlayerJoin[0].txtProgress.text = "Loading";
		// Opponent i goes into slot i + 1, so two opponents fill slots 1 and 2, and listPlayerJoin
		// needs numberPlayer + 1 entries.
		for (var i = 0; i < numberPlayer; i++)
		{
			listPlayerJoin[i + 1].gameObject.SetActive(true);
			listPlayerJoin[i + 1].txtProgress.text = "Loading";
			listPlayerJoin[i + 1].txtName.text = GameManager.instance.infoPVE.listPlayer[i].name;
			listPlayerJoin[i + 1].imgHero.sprite = listHero[Config.ConvertIdHeroServerToClient(GameManager.instance.infoPVE.listPlayer[i].heroID)];
			listPlayerJoin[i + 1].imgAvatar.sprite = GameManager.instance.data.GetAvatar(GameManager.instance.infoPVE.listPlayer[i].idAvatar);
			listPlayerJoin[i + 1].imgFlag.sprite = GameManager.instance.data.GetFlag(GameManager.instance.infoPVE.listPlayer[i].idFlag);
		}
	}

	/// <summary>
	/// Set Ready
	/// </summary>
	public void SetReady()
	{
		// Slot 0 is skipped here; WaitLoadScene sets it to "Ready" once the scene load reaches
		// 0.9.
		for (var i = 1; i < numberPlayer; i++)
		{
			listPlayerJoin[i].txtProgress.text = "Ready";
		}
	}

	public void GoScenePVP()
	{
		StartCoroutine(WaitLoadScene());
	}

	private System.Collections.IEnumerator WaitLoadScene()
	{
		yield return new WaitForSeconds(1.5f);
		AsyncOperation AO = SceneManager.LoadSceneAsync("Main");
		// With activation held back, Unity stops the reported progress at 0.9 and isDone stays
		// false, so the loop below waits for that value rather than for isDone.
		AO.allowSceneActivation = false;
		while (!AO.isDone)
		{
			// After activation is allowed, this block repeats every frame until the load finishes
			// and isDone ends the loop.
			if (AO.progress >= 0.9f)
			{
				listPlayerJoin[0].txtProgress.text = "Ready";
				AO.allowSceneActivation = true;
				Debug.Log("Ready");
			}
			yield return null;
		}
	}

	public void ClosePanel()
	{
		panelContent.SetActive(false);
	}
}
