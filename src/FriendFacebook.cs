using UnifiedNetwork;

/// <summary>
/// Facebook friends request (ops 157 and 158). The caller sets no field, so the body is empty.
/// </summary>
public class FriendFacebook : Outbound
{
	public void Serialize(ByteBuf buffer)
	{
	}
}
