/*
 * Builds the end-of-match result screen. In PVP mode, Start reads the end-game and room data from
 * GameManager, and ShowResultPVP creates one result row per player under trans, each marked win,
 * lose or draw. It then plays a sound, records a statistic and shows a banner for the local
 * player's outcome. In PVE mode Start does nothing; ShowResultPVE is called with the server result
 * and, after 0.1 seconds, builds two rows (local, then opponent) and sets MainManage.isComplete.
 * PVPResultElement.SetInfo reads instance and userId, so both must be set before the PVP rows are
 * built.
 */
using UnityEngine;

public class PVPResultController : MonoBehaviour
{
	public static PVPResultController instance;
	public Transform trans;
	public GameObject win;
	public GameObject lose;
	public GameObject draw;
	/// <summary>
	/// Taken from room entry 0; PVPResultElement compares each row's idPlayer to it to choose the
	/// local-user layout and apply rewards.
	/// </summary>
	public int userId { get; set; }
	private PVPEndGameInbound pvpEndgameData;
	private PVPInbound pvpInfoData;
	private TypePVPResult typeResult;

	void Start()
	{
		if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
		{
			instance = this;
			pvpEndgameData = GameManager.instance.data.pvpEndgame;
			pvpInfoData = GameManager.instance.data.pvpInfo;
			userId = pvpInfoData.listPlayer[0].idPlayer;
			typeResult = TypePVPResult.WIN;
			ShowResultPVP();
		}
	}

	/// <summary>
	/// Show Result PVP
	/// </summary>
	private void ShowResultPVP()
	{
		// 0 means the local player was not matched, 1 a local win, 2 a local draw and 3 a local
		// loss; it picks the sound, banner and statistic at the end.
		int winType = 0;
		bool isHaveWin = false;
		int sumDrawUser = 0;
		PVPResultElement playerComplete;

		// Crowns go to chest progress before any row is built, whatever the outcome.
		GameManager.instance.data.profile.chestWin.AddScore(pvpEndgameData.crown);

		// A winner id of 0 means no single winner: players listed in listDrawerIds draw and every
		// other player loses.
		if (pvpEndgameData.idPlayerWin == 0)
		{
			sumDrawUser = pvpEndgameData.listDrawerIds.Count;
			for (var i = 0; i < pvpInfoData.listPlayer.Count; i++)
			{
				// isHaveWin is set true for each drawer checked and reset to false only on a
				// match, so after the loop true means "not a drawer", which is a loss. With an
				// empty drawer list, the inner loop never runs and the flag keeps its earlier
				// value.
				for (var j = 0; j < sumDrawUser; j ++)
				{
					isHaveWin = true;
					if (pvpEndgameData.listDrawerIds[j] == pvpInfoData.listPlayer[i].idPlayer)
					{
						if (pvpInfoData.listPlayer[i].idPlayer == MainManage.instance.onlineSceneManage.idMine)
						{
							winType = 2;
							// Limits a negative change to the current rating: with mmr 10 and a
							// change of -25, the change becomes -10. The edited value is then
							// shown and applied by each row's SetInfo.
							if (GameManager.instance.data.profile.mmr < -pvpEndgameData.mmr)
							{
								pvpEndgameData.mmr = -GameManager.instance.data.profile.mmr;
							}
						}
						typeResult = TypePVPResult.DRAW;
						playerComplete = Instantiate(Resources.Load<PVPResultElement>("UI/PVP/prefabInfoPlayerComplete"));
						playerComplete.SetInfo(pvpInfoData.listPlayer[i], pvpEndgameData, typeResult);
						playerComplete.transform.SetParent(trans, false);
						isHaveWin = false;
						break;
					}
				}
				if (isHaveWin)
				{
					if (pvpInfoData.listPlayer[i].idPlayer == MainManage.instance.onlineSceneManage.idMine)
					{
						winType = 3;
					}
					typeResult = TypePVPResult.LOSE;
					playerComplete = Instantiate(Resources.Load<PVPResultElement>("UI/PVP/prefabInfoPlayerComplete"));
					playerComplete.SetInfo(pvpInfoData.listPlayer[i], pvpEndgameData, typeResult);
					playerComplete.transform.SetParent(trans, false);
				}
			}
		}
		else
		{
			// With one winner id, that player's row is a win and every other row is a loss.
			int numberPlayer = pvpInfoData.listPlayer.Count;
			for (var i = 0; i < numberPlayer; i++)
			{
				if (pvpEndgameData.idPlayerWin == pvpInfoData.listPlayer[i].idPlayer)
				{
					if (pvpInfoData.listPlayer[i].idPlayer == MainManage.instance.onlineSceneManage.idMine)
					{
						winType = 1;
					}
					typeResult = TypePVPResult.WIN;
					playerComplete = Instantiate(Resources.Load<PVPResultElement>("UI/PVP/prefabInfoPlayerComplete"));
					playerComplete.SetInfo(pvpInfoData.listPlayer[i], pvpEndgameData, typeResult);
					playerComplete.transform.SetParent(trans, false);
				}
				else
				{
					if (pvpInfoData.listPlayer[i].idPlayer == MainManage.instance.onlineSceneManage.idMine)
					{
						winType = 3;
					}
					typeResult = TypePVPResult.LOSE;
					playerComplete = Instantiate(Resources.Load<PVPResultElement>("UI/PVP/prefabInfoPlayerComplete"));
					playerComplete.SetInfo(pvpInfoData.listPlayer[i], pvpEndgameData, typeResult);
					playerComplete.transform.SetParent(trans, false);
				}
			}
		}

		if (DialogBehaviour.Instance.waitingPvP.gameObject.activeInHierarchy)
		{
			DialogBehaviour.Instance.waitingPvP.gameObject.SetActive(false);
		}
		
		SoundManager.instance.StopMusic();
		// With winType 0 no sound or banner plays, though music has already stopped.
		switch (winType)
		{
		case 1:
			SoundManager.instance.PlayFxSound("Victory", false);
			win.SetActive(true);
			GameManager.instance.data.profile.UpdateStatistic(StatisType.PVP_Victory, 1);
			break;
		case 2:
			SoundManager.instance.PlayFxSound("Draw", false);
			GameManager.instance.data.profile.UpdateStatistic(StatisType.PVP_Draw, 1);
			draw.SetActive(true);
			break;
		case 3:
			SoundManager.instance.PlayFxSound("Lose", false);
			GameManager.instance.data.profile.UpdateStatistic(StatisType.PVP_Defeat, 1);
			lose.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Show Result PVE
	/// </summary>
	public void ShowResultPVE(PVECompleteInbound inbound)
	{
		// isWin is checked before isLose; if neither is set, the result is a draw.
		if (MainManage.instance.isWin)
		{
			SoundManager.instance.PlayFxSound("Victory", false);
			StartCoroutine(ProcessPVEWin(inbound));
		}
		else if (MainManage.instance.isLose)
		{
			SoundManager.instance.PlayFxSound("Lose", false);
			StartCoroutine(ProcessPVELose(inbound));
		}
		else
		{
			SoundManager.instance.PlayFxSound("Draw", false);
			StartCoroutine(ProcessPVEDraw(inbound));
		}
	}

	private System.Collections.IEnumerator ProcessPVEWin(PVECompleteInbound inbound)
	{
		yield return new WaitForSeconds(0.1f);
		win.SetActive(true);
		PVPResultElement playerComplete = Instantiate(Resources.Load<PVPResultElement>("UI/PVP/prefabInfoPlayerComplete"));
		playerComplete.transform.SetParent(trans, false);
		// SetInfoPVEMine adds exp, coin and mmr to the profile, so each coroutine must run only
		// once per match or the rewards are added twice.
		playerComplete.SetInfoPVEMine(inbound, TypePVPResult.WIN);

		playerComplete = Instantiate(Resources.Load<PVPResultElement>("UI/PVP/prefabInfoPlayerComplete"));
		playerComplete.transform.SetParent(trans, false);
		playerComplete.SetInfoPVETheir(inbound, TypePVPResult.LOSE);
		// Set only after both rows exist.
		MainManage.instance.isComplete = true;
	}

	private System.Collections.IEnumerator ProcessPVELose(PVECompleteInbound inbound)
	{
		yield return new WaitForSeconds(0.1f);
		lose.SetActive(true);
		PVPResultElement playerComplete = Instantiate(Resources.Load<PVPResultElement>("UI/PVP/prefabInfoPlayerComplete"));
		playerComplete.transform.SetParent(trans, false);
		playerComplete.SetInfoPVEMine(inbound, TypePVPResult.LOSE);

		playerComplete = Instantiate(Resources.Load<PVPResultElement>("UI/PVP/prefabInfoPlayerComplete"));
		playerComplete.transform.SetParent(trans, false);
		playerComplete.SetInfoPVETheir(inbound, TypePVPResult.WIN);
		MainManage.instance.isComplete = true;
	}

	private System.Collections.IEnumerator ProcessPVEDraw(PVECompleteInbound inbound)
	{
		yield return new WaitForSeconds(0.1f);
		draw.SetActive(true);
		PVPResultElement playerComplete = Instantiate(Resources.Load<PVPResultElement>("UI/PVP/prefabInfoPlayerComplete"));
		playerComplete.transform.SetParent(trans, false);
		playerComplete.SetInfoPVEMine(inbound, TypePVPResult.DRAW);

		playerComplete = Instantiate(Resources.Load<PVPResultElement>("UI/PVP/prefabInfoPlayerComplete"));
		playerComplete.transform.SetParent(trans, false);
		playerComplete.SetInfoPVETheir(inbound, TypePVPResult.DRAW);
		MainManage.instance.isComplete = true;
	}
}
