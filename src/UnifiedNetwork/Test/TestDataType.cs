namespace UnifiedNetwork.Test
{
	/// <summary>
	/// The value types TestByteBuffer draws from; it picks one of the ten by its index.
	/// </summary>
	public enum TestDataType
	{
		SBYTE,
		BYTE,
		SHORT,
		USHORT,
		INT,
		UINT,
		LONG,
		ULONG,
		FLOAT,
		DOUBLE
	}
}
