using UnifiedNetwork;

/// <summary>
/// What the free chest gives: hero card, gold and power-up card ranges (common, rare, mythical),
/// each min and max an i16.
/// </summary>
public class DataFreeChestInbound
{
	public int minHeroCard;
	public int maxHeroCard;
	public int minGold;
	public int maxGold;
	public int minPowerUpCardCommon;
	public int maxPowerUpCardCommon;
	public int minPowerUpCardRare;
	public int maxPowerUpCardRare;
	public int minPowerUpCardMythical;
	public int maxPowerUpCardMythical;

	public DataFreeChestInbound(ByteBuf buffer)
	{
		minHeroCard = buffer.GetShort();
		maxHeroCard = buffer.GetShort();
		minGold = buffer.GetShort();
		maxGold = buffer.GetShort();
		minPowerUpCardCommon = buffer.GetShort();
		maxPowerUpCardCommon = buffer.GetShort();
		minPowerUpCardRare = buffer.GetShort();
		maxPowerUpCardRare = buffer.GetShort();
		minPowerUpCardMythical = buffer.GetShort();
		maxPowerUpCardMythical = buffer.GetShort();
	}

	public bool IsHavePowerCard()
	{
		return maxPowerUpCardCommon > 0 || maxPowerUpCardRare > 0 || maxPowerUpCardMythical > 0;
	}
}
