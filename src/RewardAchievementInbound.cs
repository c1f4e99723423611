using UnifiedNetwork;

/// <summary>
/// Achievement reward (op 66): return code; on success the achievement, diamonds and experience.
/// </summary>
public class RewardAchievementInbound : Inbound
{
	public int returnCode;
	public int achievementId;
	public int diamond;
	public int exp;

	public void Deserialize(ByteBuf buffer)
	{
		returnCode = buffer.GetByte();
		if (returnCode == 0)
		{
			achievementId = buffer.GetByte();
			diamond = buffer.GetInt();
			exp = buffer.GetInt();
		}
	}
}
