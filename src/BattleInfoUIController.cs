// The game's own BattleInfoUIController: the panel before a battle, for a campaign
// level (Ready goes on to choosing the hero) or for PVP.
using UnityEngine;
using UnityEngine.UI;

public class BattleInfoUIController : MonoBehaviour
{
	public Text txtTitle;

	public Button btCampaignReady;

	public Button btClose;

	void Start()
	{
		btCampaignReady.onClick.AddListener(ClickCampaignReady);
		btClose.onClick.AddListener(SceneUIController.instance.CloseCanvasBattleInfo);
	}

	public void ShowCampaign(int level)
	{
		txtTitle.text = "Level " + level;
		btCampaignReady.gameObject.SetActive(true);
	}

	public void ShowPvP()
	{
		txtTitle.text = "PVP";
		btCampaignReady.gameObject.SetActive(false);
	}

	void ClickCampaignReady()
	{
		GameManager.instance.type_Mode = TYPE_MODE.CAMPAIGN;
		SceneUIController.instance.CloseCanvasBattleInfo();
		SceneUIController.instance.OpenChooseHeroCampain(false);
	}
}
