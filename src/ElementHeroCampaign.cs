/*
 * Holds a campaign hero entry's UI references and sets its icon from the hero's server id.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementHeroCampaign : MonoBehaviour
{
	public Image imgIcon;
	public Image imgBorder;
	public Text txtNew;
	public GameObject imgNew;
	public Button button;

	public void setIcon (int idHeroServer)
	{
		this.imgIcon.sprite = GameManager.instance.data.GetIconHero ((TypeHeroServer)idHeroServer);
	}
}
