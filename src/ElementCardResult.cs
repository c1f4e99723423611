// The game's own ElementCardResult: one reward card of a result or chest screen. It is
// set up face down (SetupShow) and turned over in turn (ShowAll).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ElementCardResult : MonoBehaviour
{
	public TypeReward type;

	public int id;

	public int quantity;

	public RectTransform rec;

	public Image icon;

	public Text txtQuantity;

	public GameObject g_Progress;

	public Text txtProgress;

	public Image img_Progress;

	public List<GameObject> fxPowerupCard = new List<GameObject>();

	public GameObject fxItemCard;

	public GameObject fxHeroCard;

	public GameObject gContent;

	float progress;

	/// <summary>
	/// All card effects off; the reward's kind switches its own on.
	/// </summary>
	public void ReseFX()
	{
		foreach (GameObject fx in fxPowerupCard)
		{
			fx.SetActive(false);
		}
		fxItemCard.SetActive(false);
		fxHeroCard.SetActive(false);
	}

	/// <summary>
	/// Keeps the progress the card shows once it is turned over.
	/// </summary>
	public void SetupProgress()
	{
		progress = img_Progress.fillAmount;
	}

	public void SetupShow()
	{
		gContent.SetActive(false);
	}

	public void ShowAll()
	{
		gContent.SetActive(true);
		img_Progress.fillAmount = progress;
	}
}
