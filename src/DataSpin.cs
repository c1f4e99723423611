/*
 * Holds inspector-assigned sprites for coin, diamond, card, item and chest rewards, with several
 * coin and diamond variants.
 */
using UnityEngine;

public class DataSpin : MonoBehaviour {
	public Sprite iconCoin1;
	public Sprite iconCoin2;
	public Sprite iconCoin3;
	public Sprite iconCoin4;
	public Sprite iconDiamond1;
	public Sprite iconDiamond2;
	public Sprite iconDiamond3;
	public Sprite iconCard;
	public Sprite iconItem;
	public Sprite iconChest;
}
