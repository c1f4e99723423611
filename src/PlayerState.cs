// The player's state flags, read by MoveController, the enemies and the items.
public class PlayerState
{
	public bool isMove;
	public bool isUseSkill;
	public bool isDie;
	public bool isVictory;
	public bool isUseSkillThroughWall;
	public bool isThroughWall;
	public bool isSkillWonderWoman;
	public bool isSkillHulk;
	public bool isPushBomb;
	public bool isStunByLoki;
	public bool isStunByWonder;
	public bool isStunByItemMap;
	public bool isWater;
	public bool isIce;
	public bool isTrap3;
	public bool isMagic;
	public bool isShootingRocket;
	public bool isBombTimer;
	public bool isDisconnected;
}
