/*
 * Holds scene references for a campaign reward panel; other scripts write level, gold, experience
 * and progress into them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRewardCampaign : MonoBehaviour {
	public Text txtLevelMap;
	public Text txtLevel;
	public Text txtProgress;
	public Image imgProgress;
	public Text txtGold;
	public Text txtExp;
	public Text txtQuantityCard;
	public GameObject panelInfoReward;
	public GameObject gift;
	public ElementCardReward prefabCardReward;
}
