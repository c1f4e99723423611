/*
 * Holds one selectable item's id, selected flag, icon and new-marker references.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoItemSelect : MonoBehaviour
{
	public bool isSelected;
	public GameObject panelIcon;
	public Image icon;
	public GameObject g_new;
	public int idItem;
}
