using System.Collections.Generic;

/// <summary>
/// An event chest shown in the shop: how many cards it opens, the hero card range, the heroes it
/// can give and its countdown.
/// </summary>
public class InfoChestEventShop : InfoItemShop
{
	public int numberOpenReceiveCard;
	public int min_hero_card;
	public int max_hero_card;
	public List<int> list_hero_id;
	public int count_down_time;
}
