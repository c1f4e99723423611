using UnifiedNetwork;

/// <summary>
/// A reply that carries only a return code, as one byte.
/// </summary>
public class ResponseReturnCodeInbound : Inbound
{
	public int returnCode;

	public void Deserialize(ByteBuf buffer)
	{
		returnCode = buffer.GetByte();
	}
}
