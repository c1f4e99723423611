using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Open a bought chest (op 24): return code; on success the rewards.
/// </summary>
public class OpenChessInbound : Inbound
{
	public int returnCode;
	public List<RewardServer> rewards;

	public void Deserialize(ByteBuf buffer)
	{
		returnCode = buffer.GetByte();
		rewards = new List<RewardServer>();
		if (returnCode == 0)
		{
			int length = buffer.GetByte();
			for (int i = 0; i < length; i++)
			{
				rewards.Add(new RewardServer(buffer));
			}
		}
	}
}
