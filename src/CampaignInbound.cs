/*
 * Passes the whole message body to the shared campaign data for parsing.
 */
using UnifiedNetwork;

public class CampaignInbound : Inbound
{
	public void Deserialize (ByteBuf buffer)
	{
		GameManager.instance.campaignBase.Deserialize (buffer);
	}
}
