using UnifiedNetwork;

/// <summary>
/// Spin result (op 70): error code (0 paid spin, 2 free spin); on success the wheel slot (1..8)
/// and its reward.
/// </summary>
public class MiniGameSpinInbound : Inbound
{
	public int errorCode;
	public int slot;
	public RewardServer reward;

	public void Deserialize(ByteBuf buffer)
	{
		errorCode = buffer.GetByte();
		if (errorCode == 0 || errorCode == 2)
		{
			slot = buffer.GetByte();
			reward = new RewardServer(buffer);
		}
	}
}
