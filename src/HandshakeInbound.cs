/*
 * Reads a handshake reply that consists of one code byte.
 */
using ConstDefine;
using UnifiedNetwork;

public class HandshakeInbound : Inbound
{
	public int code;

	public void Deserialize (ByteBuf buffer)
	{
        code = buffer.GetByte ();

    }
}
