namespace UnifiedNetwork
{
	/// <summary>
	/// How much UnifiedLogger writes: each mode includes the ones above it.
	/// </summary>
	public enum LoggerMode
	{
		NONE,
		ERROR,
		WARNING,
		INFO,
		DEBUG
	}
}
