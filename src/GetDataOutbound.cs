/*
 * Writes the cached version of each data bundle as eleven single bytes. Each data reply carries
 * its own version, which its inbound class compares with the profile's copy before reading the
 * rest.
 */
using UnifiedNetwork;

/// <summary>
/// The locally cached version of each data bundle (ops 6 and 7).
/// </summary>
public class GetDataOutbound : Outbound
{
	public byte bundleVersionHero;
	public byte bundleVersionEnemy;
	public byte bundleVersionShop;
	public byte bundleLevelData;
	public byte bundleItemData;
	public byte bundleSpinData;
	public byte bundleAchievementData;
	public byte bundleDailyGiftData;
	public byte versionFreeChest;
	public byte versionWinChest;
	public byte versionCampaignData;

	/// <summary>
	/// The byte order is the wire layout, so reordering these writes changes which bundle each
	/// position stands for.
	/// </summary>
	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte(bundleVersionHero);
		buffer.PutByte(bundleVersionEnemy);
		buffer.PutByte(bundleVersionShop);
		buffer.PutByte(bundleLevelData);
		buffer.PutByte(bundleItemData);
		buffer.PutByte(bundleSpinData);
		buffer.PutByte(bundleAchievementData);
		buffer.PutByte(bundleDailyGiftData);
		buffer.PutByte(versionFreeChest);
		buffer.PutByte(versionWinChest);
		buffer.PutByte(versionCampaignData);
	}
}
