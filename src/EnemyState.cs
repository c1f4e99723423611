// The game's own EnemyState: what an enemy is doing, read and set by the enemy AI.

/// <summary>
/// Flags of one enemy; a new one starts with every flag false.
/// </summary>
public class EnemyState
{
	public bool isMove;
	public bool isDie;
	public bool isAttack;
	public bool isStun;
	public bool isVictory;
}
