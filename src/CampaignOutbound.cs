using UnifiedNetwork;

/// <summary>
/// Campaign level request (op 30).
/// </summary>
public class CampaignOutbound : Outbound
{
	public byte levelCampaign;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte(levelCampaign);
	}
}
