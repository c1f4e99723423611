/*
 * Fills one row of the result screen. For PVP, SetInfo shows the badge, name and flag. On the
 * local user's row it applies exp, coin and mmr to the profile and shows the level and exp bar. On
 * other rows it shows the mmr from endGameData.listOtherPlayer and decides whether to offer the
 * add-friend button. SetInfoPVEMine and SetInfoPVETheir fill the two PVE rows from the server
 * result and the first PVE opponent. ClickAddFriend sends a friend request for the player stored
 * by SetInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class PVPResultElement : MonoBehaviour
{
	[Header("Transfrom UI")]
	public Text txtName;
	public Text txtMmr;
	public Text txtMmrAdd;
	public Text txtLevel;
	public Text txtExp;
	public Text txtExpAdd;
	public Text txtGold;
	public Image bgPlayer;
	public Image bgName;
	public Sprite spriteUser;
	public Sprite spriteOther;
	public Sprite spriteNameUser;
	public Sprite spriteNameOther;
	public Image barExp;
	public Image imgFlag;
	public GameObject win;
	public GameObject lose;
	public GameObject draw;
	public GameObject btnAddFriend;
	public GameObject userInfo;
	/// <summary>
	/// Assigned only in SetInfo; the PVE setters hide the add-friend button instead.
	/// </summary>
	private InfoPVP infoPlayer;

	public void ClickAddFriend()
	{
		FriendOutbound outbound = new FriendOutbound();
		outbound.userId = infoPlayer.userId;
		GameManager.instance.gameConnector.friendProtocol.AddFriendByUserIdRequest(outbound);
		// The button is hidden once the request is sent, so this row cannot send it again.
		btnAddFriend.SetActive(false);
	}

	/// <summary>
	/// Set Info Player Complete
	/// </summary>
	public void SetInfo(InfoPVP infoPlayer, PVPEndGameInbound endGameData, TypePVPResult typeResult)
	{
		this.infoPlayer = infoPlayer;
		switch (typeResult)
		{
		case TypePVPResult.WIN:
			win.SetActive(true);
			break;
		case TypePVPResult.DRAW:
			draw.SetActive(true);
			break;
		case TypePVPResult.LOSE:
			lose.SetActive(true);
			break;
		}
			
		txtName.text = infoPlayer.name;
		imgFlag.sprite = GameManager.instance.data.GetFlag(infoPlayer.idFlag);

		// Matches PVPResultController.userId, the idPlayer of room entry 0.
		if (infoPlayer.idPlayer == PVPResultController.instance.userId)
		{
			// Exp is added before the level and exp texts are read, so they show values after the
			// reward.
			GameManager.instance.data.profile.AddExp(endGameData.exp);
			bgPlayer.sprite = spriteUser;
			bgName.sprite = spriteNameUser;
			txtMmr.text = GameManager.instance.data.profile.mmr.ToString();
			// In mode 3, only exp is applied; the mmr change is left blank, gained exp and gold
			// show "0", and coin and mmr are not added.
			if (endGameData.mode == 3)
			{
				txtMmrAdd.text = string.Empty;
				txtLevel.text = GameManager.instance.data.profile.level.ToString();
				// The requirement list is indexed by level - 1, so level 1 reads entry 0.
				txtExp.text = string.Format("{0}/{1}", GameManager.instance.data.profile.experience, GameManager.instance.data.profile.listExpRequimentLevelup[GameManager.instance.data.profile.level - 1]);
				// The float cast makes this a true fraction: 150 exp against a 300 requirement
				// fills the bar to 0.5.
				barExp.fillAmount = GameManager.instance.data.profile.experience / (float)GameManager.instance.data.profile.listExpRequimentLevelup[GameManager.instance.data.profile.level - 1];
				txtExpAdd.text = "0";
				txtGold.text = "0";
				userInfo.SetActive(true);
			}
			else
			{
				// Shows a change of 12 as "+12", zero as blank and -8 as "-8".
				if (endGameData.mmr > 0)
				{
					txtMmrAdd.text = string.Format("+{0}", endGameData.mmr);
				}
				else if (endGameData.mmr == 0)
				{
					txtMmrAdd.text = string.Empty;
				}
				else
				{
					txtMmrAdd.text = endGameData.mmr.ToString();
				}

				txtLevel.text = GameManager.instance.data.profile.level.ToString();
				txtExp.text = string.Format("{0}/{1}", GameManager.instance.data.profile.experience, GameManager.instance.data.profile.listExpRequimentLevelup[GameManager.instance.data.profile.level - 1]);
				barExp.fillAmount = GameManager.instance.data.profile.experience / (float)GameManager.instance.data.profile.listExpRequimentLevelup[GameManager.instance.data.profile.level - 1];
				txtExpAdd.text = endGameData.exp.ToString();
				txtGold.text = endGameData.coin.ToString();
				userInfo.SetActive(true);
				// Coin and mmr are added after the texts are set, so txtMmr shows the rating from
				// before this match and txtMmrAdd shows the change.
				GameManager.instance.data.profile.AddCoin(endGameData.coin);
				GameManager.instance.data.profile.AddMmr(endGameData.mmr);
			}
		}
		else
		{
			// Shown by default for other players, then hidden below when the player matches an
			// entry in mode 3 or is already a friend.
			btnAddFriend.SetActive(true);
			bgPlayer.sprite = spriteOther;
			bgName.sprite = spriteNameOther;
			if (endGameData.mode == 3)
			{
				// If no entry matches, txtMmr keeps its prefab text and the button stays shown.
				for (var i = 0; i < endGameData.listOtherPlayer.Count; i++)
				{
					if (infoPlayer.idPlayer == endGameData.listOtherPlayer[i].id)
					{
						txtMmr.text = endGameData.listOtherPlayer[i].mmr.ToString();
						btnAddFriend.SetActive(false);
						break;
					}
				}
			}
			else 
			{
				for (var i = 0; i < endGameData.listOtherPlayer.Count; i++)
				{
					if (infoPlayer.idPlayer == endGameData.listOtherPlayer[i].id)
					{
						txtMmr.text = endGameData.listOtherPlayer[i].mmr.ToString();
						if (GameManager.instance.data.friendInfo != null && GameManager.instance.data.friendInfo.listFriend.Count != 0)
						{
							for (var k = 0; k < GameManager.instance.data.friendInfo.listFriend.Count; k++)
							{
								// Friends are matched by userId, not idPlayer; any match hides the
								// button.
								if (infoPlayer.userId == GameManager.instance.data.friendInfo.listFriend[k].id)
								{
									btnAddFriend.SetActive(false);
								}
							}
						}
						break;
					}
				}
			}
		}
		// The row is activated only after all its fields are filled.
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Set Info PVE Mine
	/// </summary>
	public void SetInfoPVEMine(PVECompleteInbound inbound, TypePVPResult typeResult)
	{
		switch (typeResult)
		{
		case TypePVPResult.WIN:
			win.SetActive(true);
			break;
		case TypePVPResult.DRAW:
			draw.SetActive(true);
			break;
		case TypePVPResult.LOSE:
			lose.SetActive(true);
			break;
		}
		// As on the PVP user row, exp is added before display, and coin and mmr are added at the
		// end, so txtMmr shows the rating before the match.
		GameManager.instance.data.profile.AddExp(inbound.experience);
		bgPlayer.sprite = spriteUser;
		bgName.sprite = spriteNameUser;
		txtMmr.text = GameManager.instance.data.profile.mmr.ToString();
		txtName.text = GameManager.instance.data.profile.name;
		// The flag comes from MainManage.dataInGame here, while the PVP rows use GameManager data.
		imgFlag.sprite = MainManage.instance.dataInGame.GetSpriteFlag(GameManager.instance.data.profile.flagId);
		txtLevel.text = GameManager.instance.data.profile.level.ToString();
		txtExp.text = string.Format("{0}/{1}", GameManager.instance.data.profile.experience, GameManager.instance.data.profile.listExpRequimentLevelup[GameManager.instance.data.profile.level - 1]);
		barExp.fillAmount = GameManager.instance.data.profile.experience / (float)GameManager.instance.data.profile.listExpRequimentLevelup[GameManager.instance.data.profile.level - 1];
		txtExpAdd.text = inbound.experience.ToString();
		txtGold.text = inbound.coin.ToString();
		if (inbound.mmr > 0)
		{
			txtMmrAdd.text = string.Format("+{0}", inbound.mmr);
		}
		else if (inbound.mmr == 0)
		{
			txtMmrAdd.text = string.Empty;
		}
		else
		{
			txtMmrAdd.text = inbound.mmr.ToString();
		}
		userInfo.SetActive(true);
		GameManager.instance.data.profile.AddCoin(inbound.coin);
		GameManager.instance.data.profile.AddMmr(inbound.mmr);
	}

	/// <summary>
	/// Set Info PVE Their
	/// </summary> 
	public void SetInfoPVETheir(PVECompleteInbound inbound, TypePVPResult typeResult)
	{
		switch (typeResult)
		{
		case TypePVPResult.WIN:
			win.SetActive(true);
			break;
		case TypePVPResult.DRAW:
			draw.SetActive(true);
			break;
		case TypePVPResult.LOSE:
			lose.SetActive(true);
			break;
		}
		// The opponent is always the first PVE entry; its rating shows as "0" and no friend
		// request is offered.
		txtName.text = GameManager.instance.infoPVE.listPlayer[0].name;
		imgFlag.sprite = MainManage.instance.dataInGame.GetSpriteFlag(GameManager.instance.infoPVE.listPlayer[0].idFlag);
		btnAddFriend.SetActive(false);
		bgPlayer.sprite = spriteOther;
		bgName.sprite = spriteNameOther;
		txtMmr.text = "0";
	}
}
