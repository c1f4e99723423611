/// <summary>
/// Pairs a slot with a reward, and the reward may stay null.
/// </summary>
public class InfoItemMiniGame
{
	public int slot;

	public RewardServer reward;

	public int index;
}
