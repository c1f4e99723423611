/*
 * Shows one player entry with a name, avatar, flag and background, where the background depends on
 * whether the entry is the local player. SetInfo takes its backgrounds from the online scene
 * manager and the PVE methods take theirs from pveSceneManager, so the matching manager must exist
 * on MainManage.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerPVPElement : MonoBehaviour
{
	public Image bg;
	public Image imgAvatar;
	public Image imgHero;
	public Image imgFlag;
	public Text txtName;
	public Text txtProgress;

	public void SetInfo(InfoPVP playerInfo, bool isMine)
	{
		txtName.text = playerInfo.name;
		imgAvatar.sprite = GameManager.instance.data.GetAvatar(playerInfo.idAvatar);
		imgFlag.sprite = GameManager.instance.data.GetFlag(playerInfo.idFlag);
		if (isMine)
		{
			// isMine is true only for room entry 0, as passed by UIPVPInfo.
			bg.sprite = MainManage.instance.onlineSceneManage.uiIngameOnline.bg_Mine;
		}
		else
		{
			bg.sprite = MainManage.instance.onlineSceneManage.uiIngameOnline.bg_Their;
		}
	}

	/// <summary>
	/// Set Info: PVE Mine
	/// </summary>
	public void SetInfoPVEMine()
	{
		txtName.text = GameManager.instance.data.profile.name;
		imgAvatar.sprite = GameManager.instance.data.GetAvatar(GameManager.instance.data.profile.avatarId);
		imgFlag.sprite = GameManager.instance.data.GetFlag(GameManager.instance.data.profile.flagId);
		bg.sprite = MainManage.instance.pveSceneManager.uiScenePVE.bg_Mine;
	}

	/// <summary>
	/// Set Info: PVE Their
	/// </summary>
	public void SetInfoPVETheir()
	{
		// The opponent's flag and avatar come from MainManage.dataInGame, while the local entry
		// uses GameManager data; imgHero and txtProgress are left unchanged.
		imgFlag.sprite = MainManage.instance.dataInGame.GetSpriteFlag(GameManager.instance.infoPVE.listPlayer[0].idFlag);
		txtName.text = GameManager.instance.infoPVE.listPlayer[0].name;
		imgAvatar.sprite = MainManage.instance.dataInGame.GetSpriteAvatar(GameManager.instance.infoPVE.listPlayer[0].idAvatar);
		bg.sprite = MainManage.instance.pveSceneManager.uiScenePVE.bg_Their;
	}
}
