// The game's own Emotion: the enemy emotion icons, in the order of DataCampaign.listMotion.

/// <summary>
/// Index into DataCampaign.listMotion and PoolController.motion; NumberMotion is the count.
/// </summary>
public enum Emotion
{
	Die,
	Laugh,
	Chase,
	Hurt,
	HitPlayer,
	Normal,
	NumberMotion
}
