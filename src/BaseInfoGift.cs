using System.Collections.Generic;

/// <summary>
/// One day of the daily gift: its rewards.
/// </summary>
public class BaseInfoGift
{
	public List<RewardServer> rewards;
}
