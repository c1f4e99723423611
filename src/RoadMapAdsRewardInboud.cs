using UnifiedNetwork;

/// <summary>
/// The reward for a campaign video (op 38).
/// </summary>
public class RoadMapAdsRewardInboud : Inbound
{
	public RewardServer reward;

	public void Deserialize(ByteBuf buffer)
	{
		reward = new RewardServer(buffer);
	}
}
