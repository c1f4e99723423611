using UnifiedNetwork;

/// <summary>
/// The handshake: the client's protocol version, which the server checks before login.
/// </summary>
public class HandShakeOutbound : Outbound
{
	public void Serialize(ByteBuf buffer)
	{
		buffer.PutShort(Config.CLIENT_VERSION);
	}
}
