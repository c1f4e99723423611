// The game's own BaseInfoGift (missing from the first commit): one day of the daily gift and its rewards.
using System.Collections.Generic;

public class BaseInfoGift
{
	public List<RewardServer> rewards = new List<RewardServer>();
}
