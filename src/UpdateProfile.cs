using UnifiedNetwork;

/// <summary>
/// Profile change (op 15): mask (1 flag, 2 avatar, 4 name), flag, avatar, name.
/// </summary>
public class UpdateProfile : Outbound
{
	public byte mask;
	public byte flag;
	public byte avatar;
	public string name;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte(mask);
		buffer.PutByte(flag);
		buffer.PutByte(avatar);
		buffer.PutString(name, true);
	}
}
