// The game's own CampainAdsElement: the ad badge on a campaign level of the map; its
// button opens that level's road-map ad reward.
using UnityEngine;
using UnityEngine.UI;

public class CampainAdsElement : MonoBehaviour
{
	public int level;

	public Button btAds;

	void Start()
	{
		btAds.onClick.AddListener(ClickAds);
	}

	void ClickAds()
	{
		SceneUIController.instance.OpenRoadmapAds(level);
	}
}
