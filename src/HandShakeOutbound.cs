using UnifiedNetwork;

/// <summary>
/// Handshake request (op 2): the client version, as an i16.
/// </summary>
public class HandShakeOutbound : Outbound
{
	public void Serialize(ByteBuf buffer)
	{
		buffer.PutShort(Config.CLIENT_VERSION);
	}
}
