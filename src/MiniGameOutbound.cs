using UnifiedNetwork;

/// <summary>
/// Spin request (op 70): the spin type.
/// </summary>
public class MiniGameOutbound : Outbound
{
	public short type;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutShort(type);
	}
}
