/*
 * Drives one UI list entry for an item, with an equip button whose label and sprite follow the
 * isEquip flag. SetEquip wires the button to Equip, which runs one of two caller-supplied
 * callbacks but never changes the flag; only EquipText or ResetEquip does. Button sprites are read
 * from SceneUIController.instance.chooseHeroCampaign, which must exist whenever these methods run.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoItem : MonoBehaviour
{
	public RectTransform rec;
	public GameObject g_new;
	public GameObject g_plus;
	public int id;
	public string description;
	public Image border;
	public Image icon;
	public Button bt;

	public GameObject bgChoose;
	public Button btEquip;
	public Image imgEquip;
	public Text txtEquip;
	public bool isEquip;

	void Start ()
	{

	}

	public void SetActive (bool isActive)
	{
		this.gameObject.SetActive (isActive);
	}

	public void SetActiveEquip (bool isActive)
	{
		if (isActive) {
			if (isEquip) {
				bgChoose.SetActive (true);
				txtEquip.text = "UNEQUIP";
				imgEquip.sprite = SceneUIController.instance.chooseHeroCampaign.sprButtonUnEquip;
			} else {
				bgChoose.SetActive (true);
				txtEquip.text = "EQUIP";
				imgEquip.sprite = SceneUIController.instance.chooseHeroCampaign.sprButtonEquip;
			}
		} else {
			bgChoose.SetActive (false);
		}
	}

	public void SetEquip (System.Action actionEquip, System.Action actionUnEquip)
	{
		// Clearing first stops a reused item from also firing callbacks bound earlier.
		btEquip.onClick.RemoveAllListeners ();

		btEquip.onClick.AddListener (() => {
			Equip (actionEquip, actionUnEquip);
		});
	}

	public void Equip (System.Action actionEquip, System.Action actionUnEquip)
	{
		if (isEquip) {
			actionUnEquip ();
		} else {
			actionEquip ();
		}
	}

	public void EquipText ()
	{
		// The flag flips before the label is set, so the label always offers the opposite action.
		isEquip = !isEquip;
		if (isEquip) {
			txtEquip.text = "UNEQUIP";
			imgEquip.sprite = SceneUIController.instance.chooseHeroCampaign.sprButtonUnEquip;
		} else {
			txtEquip.text = "EQUIP";
			imgEquip.sprite = SceneUIController.instance.chooseHeroCampaign.sprButtonEquip;
		}
	}

	public void ResetEquip ()
	{
		isEquip = false;
		txtEquip.text = "EQUIP";
		imgEquip.sprite = SceneUIController.instance.chooseHeroCampaign.sprButtonEquip;
	}

}
