using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Which in-game friends are online (op 155): the free ones' ids, then the busy ones' ids, each a
/// count and i64 ids.
/// </summary>
public class FriendIngameOnline : Inbound
{
	public List<long> friendIdFree;
	public List<long> friendIdBusy;

	public void Deserialize(ByteBuf buffer)
	{
		friendIdFree = ReadIds(buffer);
		friendIdBusy = ReadIds(buffer);
	}

	public static List<long> ReadIds(ByteBuf buffer)
	{
		int length = buffer.GetByte();
		List<long> ids = new List<long>(length);
		for (int i = 0; i < length; i++)
		{
			ids.Add(buffer.GetLong());
		}
		return ids;
	}
}
