using UnifiedNetwork;

/// <summary>
/// Daily mission reward (op 61): return code; on success the mission, the item given and its
/// number, the coin and the experience.
/// </summary>
public class RewardDailyMissionInbound : Inbound
{
	public int returnCode;
	public int missionType;
	public int itemID;
	public int itemNumber;
	public int playerCoin;
	public int playerExp;

	public void Deserialize(ByteBuf buffer)
	{
		returnCode = buffer.GetByte();
		if (returnCode == 0)
		{
			missionType = buffer.GetByte();
			itemID = buffer.GetByte();
			itemNumber = buffer.GetByte();
			playerCoin = buffer.GetInt();
			playerExp = buffer.GetInt();
		}
	}
}
