namespace UnifiedNetwork
{
	/// <summary>
	/// A message read from the server. Connector keeps one instance per opcode and fills it again for
	/// every message of that opcode, just before the handler runs.
	/// </summary>
	public interface Inbound
	{
		void Deserialize(ByteBuf buffer);
	}
}
