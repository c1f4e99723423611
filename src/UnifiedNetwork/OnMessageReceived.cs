namespace UnifiedNetwork
{
	/// <summary>
	/// Handler of one opcode. The argument is the Inbound registered for it, already filled, or null when
	/// none was registered.
	/// </summary>
	public delegate void OnMessageReceived(Inbound inbound);
}
