namespace UnifiedNetwork
{
	/// <summary>
	/// A message sent to the server: writes its fields after the opcode.
	/// </summary>
	public interface Outbound
	{
		void Serialize(ByteBuf buffer);
	}
}
