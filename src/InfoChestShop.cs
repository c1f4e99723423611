/// <summary>
/// A chest shown in the shop, with the ranges of what opening it gives.
/// </summary>
public class InfoChestShop : InfoItemShop
{
	public int min_hero_card;
	public int max_hero_card;
	public int min_powerupcard1;
	public int max_powerupcard1;
	public int min_powerupcard2;
	public int max_powerupcard2;
	public int min_powerupcard3;
	public int max_powerupcard3;
	public int min_coin;
	public int max_coin;
}
