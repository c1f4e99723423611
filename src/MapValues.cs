// The game's own MapValues: the danger codes an enemy tests its cell against.

/// <summary>
/// Cell values (NodeMap.value) that mean danger: -7 is written by Bomb.UpdateAreaExplosion on every cell a live
/// bomb will reach, -8 on the cell of a bomb just placed.
/// </summary>
public enum MapValues
{
	BeingBlowUp = -7,
	DangerousWay = -8
}
