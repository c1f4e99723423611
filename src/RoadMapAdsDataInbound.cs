using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// The road map's video rewards (op 76): count, then each level's MapAds.
/// </summary>
public class RoadMapAdsDataInbound : Inbound
{
	public List<MapAds> mapAds;

	public void Deserialize(ByteBuf buffer)
	{
		int length = buffer.GetByte();
		mapAds = new List<MapAds>(length);
		for (int i = 0; i < length; i++)
		{
			mapAds.Add(new MapAds(buffer));
		}
	}
}
