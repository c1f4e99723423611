using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Open the free chest (op 35): error code; on success the next countdown in seconds, the videos
/// watched, and the rewards.
/// </summary>
public class OpenChestFreeInbound : Inbound
{
	public int errorCode;
	public int countdown;
	public int countWatchVideo;
	public List<RewardServer> rewards;

	public void Deserialize(ByteBuf buffer)
	{
		errorCode = buffer.GetByte();
		rewards = new List<RewardServer>();
		if (errorCode == 0)
		{
			countdown = buffer.GetInt();
			countWatchVideo = buffer.GetByte();
			int length = buffer.GetByte();
			for (int i = 0; i < length; i++)
			{
				rewards.Add(new RewardServer(buffer));
			}
		}
	}
}
