using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Which Facebook friends are online (op 158), laid out as FriendIngameOnline.
/// </summary>
public class FriendFacebookOnline : Inbound
{
	public List<long> listIdPlayerFree;
	public List<long> listIdPlayerBusy;

	public void Deserialize(ByteBuf buffer)
	{
		listIdPlayerFree = FriendIngameOnline.ReadIds(buffer);
		listIdPlayerBusy = FriendIngameOnline.ReadIds(buffer);
	}
}
