using UnifiedNetwork;

/// <summary>
/// Login request (op 3): token, device id, email.
/// </summary>
public class LoginOutbound : Outbound
{
	public string token;
	public string deviceId;
	public string email;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutString(token, true);
		buffer.PutString(deviceId, true);
		buffer.PutString(email, true);
	}
}
