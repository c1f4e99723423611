using UnifiedNetwork;

/// <summary>
/// Link-device code entered on the new device (op 18).
/// </summary>
public class LinkDeviceSendCodeOutbound : Outbound
{
	public string strCode;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutString(strCode, true);
	}
}
