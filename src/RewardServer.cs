using UnifiedNetwork;

/// <summary>
/// One reward granted by the server: type (TypeReward), id, quantity, read as u8, u8, i32 like
/// ALLATRO.App.Common.Reward.
/// </summary>
public class RewardServer
{
	public TypeReward type;
	public int id;
	public int quantity;

	public RewardServer()
	{
	}

	public RewardServer(ByteBuf buffer)
	{
		type = (TypeReward)buffer.GetByte();
		id = buffer.GetByte();
		quantity = buffer.GetInt();
	}

	public RewardServer(ALLATRO.App.Common.Reward reward)
	{
		type = (TypeReward)reward.type;
		id = reward.subType;
		quantity = reward.value;
	}
}
