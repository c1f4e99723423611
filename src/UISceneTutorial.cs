/*
 * Sets up the tutorial scene and shows its win screen. Init instantiates the intro canvas, a
 * tutorial control prefab and a TutControl object. Win borrows the win prefab and reward slot from
 * the campaign scene's UISceneCampain, fills them with tutorial info and forces three stars. After
 * two seconds it hides the in-game controls and activates the panel.
 */
using System.Collections;
using UnityEngine;

public class UISceneTutorial : MonoBehaviour
{
	public GameObject prefabTutControl;

	public GameObject prefabCanvasIntroduct;

	public GameObject objJoystickMove;

	public GameObject objCirlePlaceBomb;

	public GameObject objCirleActiveTimer;

	public GameObject objItem1;

	public GameObject gtutControl;

	public PanelTutorialController panelTutorialController
	{
		get;
		set;
	}

	public UISceneCampain uiSceneCampain
	{
		get;
		set;
	}

	public TutControl tutControl
	{
		get;
		set;
	}

	public void Init()
	{
		this.panelTutorialController = UnityEngine.Object.Instantiate<GameObject>(this.prefabCanvasIntroduct).GetComponent<PanelTutorialController>();
		// This instance is not kept, unlike the other two.
		UnityEngine.Object.Instantiate<GameObject>(this.prefabTutControl);
		this.tutControl = UnityEngine.Object.Instantiate<GameObject>(this.gtutControl).GetComponent<TutControl>();
	}

	public void Win(CampaignCompleteInbound campaignCompleteInbound)
	{
		// Fetched at win time because Init does not set it; the campaign scene manager must
		// already hold a UISceneCampain.
		this.uiSceneCampain = MainManage.instance.campaignSceneManager.uiSceneCampain;
		base.StartCoroutine(WinIE(campaignCompleteInbound));
	}

	private IEnumerator WinIE(CampaignCompleteInbound campaignCompleteInbound)
	{
		GameObject g = UnityEngine.Object.Instantiate<GameObject>(this.uiSceneCampain.prefabsUIWinCampaign);
		g.transform.SetParent(MainManage.instance.uiIngame.transform, false);
		this.uiSceneCampain.uiRewardCampaignWin = g.GetComponent<UIRewardCampaignWin>();
		this.uiSceneCampain.uiRewardCampaignWin.SetInfoTutorial(campaignCompleteInbound);
		// Always three stars, whatever the player did in the tutorial.
		MainManage.instance.statisticDataIngame.star = 3;
		yield return new WaitForSeconds(2f);
		MainManage.instance.uiIngame.panelJoystick.SetActive(false);
		MainManage.instance.uiIngame.panelListButton.SetActive(false);
		MainManage.instance.uiIngame.btPause.gameObject.SetActive(false);
		this.uiSceneCampain.uiRewardCampaignWin.Active();
	}
}
