using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Open the win chest (op 37): error code; on success the next countdown in seconds, the score
/// the next chest needs, and the rewards.
/// </summary>
public class OpenChestWinInbound : Inbound
{
	public int errorCode;
	public int countdown;
	public int maxScore;
	public List<RewardServer> rewards;

	public void Deserialize(ByteBuf buffer)
	{
		errorCode = buffer.GetByte();
		rewards = new List<RewardServer>();
		if (errorCode == 0)
		{
			countdown = buffer.GetInt();
			maxScore = buffer.GetByte();
			int length = buffer.GetByte();
			for (int i = 0; i < length; i++)
			{
				rewards.Add(new RewardServer(buffer));
			}
		}
	}
}
