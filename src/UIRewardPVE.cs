/*
 * Holds references for a PVE result panel: both players' icons, flags and names, level and exp
 * bar, reward texts, the chest and the reveal card prefab. It has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRewardPVE : MonoBehaviour
{
    public Text txtMMR;
    public Text txtLevel;
    public Text txtProgress;
    public Image imgProgress;
    public Text txtGold;
    public Text txtExp;
    public Text txtQuantityCard;
    public GameObject panelInfoReward;
    public GameObject gift;
    public ElementCardReward prefabCardReward;
    public Image iconPlayer;
    public Image imgFlagPlayer;
    public Text txtNamePlayer;

    public Image iconPlayerPVE;
    public Image imgFlagPlayerPVE;
   
    public Text txtNamePlayerPVE;

   
}
