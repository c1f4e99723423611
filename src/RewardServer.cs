// The game's own RewardServer (missing from the first commit): one reward the server grants, read from a message or
// made from a mail's reward.
using UnifiedNetwork;

public class RewardServer
{
	public TypeReward type;

	public int id;

	public int quantity;

	public RewardServer()
	{
	}

	/// <summary>
	/// type u8, id u8, quantity i32 (the layout of ALLATRO.App.Common.Reward).
	/// </summary>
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
