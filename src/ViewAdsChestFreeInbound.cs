using UnifiedNetwork;

/// <summary>
/// A video watched for the free chest (op 36): error code; on success the shortened countdown in
/// seconds and the videos watched.
/// </summary>
public class ViewAdsChestFreeInbound : Inbound
{
	public int errorCode;
	public int countdown;
	public int countWatchVideo;

	public void Deserialize(ByteBuf buffer)
	{
		errorCode = buffer.GetByte();
		if (errorCode == 0)
		{
			countdown = buffer.GetInt();
			countWatchVideo = buffer.GetByte();
		}
	}
}
