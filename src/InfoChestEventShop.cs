// The game's own InfoChestEventShop (missing from the first commit): an event chest's tile, with its hero cards and
// the time it stays on sale.
using System.Collections.Generic;

public class InfoChestEventShop : InfoItemShop
{
	public int numberOpenReceiveCard;

	public int min_hero_card;

	public int max_hero_card;

	public List<int> list_hero_id = new List<int>();

	public int count_down_time;
}
