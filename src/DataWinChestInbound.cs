using UnifiedNetwork;

/// <summary>
/// One win chest: what it gives, laid out as the free chest, then the crowns it needs.
/// </summary>
public class DataWinChestInbound : DataFreeChestInbound
{
	public int crown;

	public DataWinChestInbound(ByteBuf buffer) : base(buffer)
	{
		crown = buffer.GetByte();
	}
}
