using UnifiedNetwork;

/// <summary>
/// New account's first hero (op 14): gender, element, name.
/// </summary>
public class RegisterDefaultOutbound : Outbound
{
	public byte gender;
	public byte element;
	public string name;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte(gender);
		buffer.PutByte(element);
		buffer.PutString(name, true);
	}
}
