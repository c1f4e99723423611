using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of every hero in a match: its state, its cell, HP and death, the item effects, stuns
/// and the skill hooks the offline, PVP and PVE heroes override.
/// </summary>
public class PlayerBehavior : AbstractCharacterBehavior
{
	public PlayerState playerState;
	public PublicControllerPlayer publicController;
	public MapControl mapControl;
	public MoveController moveController;
	public AniPlayerController aniController;
	public int indexCellPlayer = -1;
	public bool isPlacingBombRocket;

	protected IEnumerator skillCountDownIE;
	protected IEnumerator startCastSkillIE;
	protected WaitForSeconds timeWaitAnimation;
	protected int rangeBombExplosionTemp;

	public override void Awake()
	{
		base.Awake();
		playerState = new PlayerState();
		publicController = GetComponent<PublicControllerPlayer>();
		aniController = new AniPlayerController(this);
	}

	protected virtual void Start()
	{
	}

	protected virtual void FixedUpdate()
	{
	}

	public void HidePlace()
	{
	}

	public virtual void RequestPlaceBomb()
	{
	}

	public virtual void PlaceBombInvisiable()
	{
	}

	public virtual void RemoveTempQuantityBomb()
	{
	}

	public virtual void Dead()
	{
	}

	public virtual void Skill(DataActiveSkillPVP data)
	{
	}

	public virtual void CompleteSkill()
	{
	}

	public virtual void FinishSkill(DataFinishSkill data)
	{
	}

	public virtual void SkillReconnet(float timeRemainLoadSkill, float timeEffectSkill = 0f)
	{
	}

	public virtual void RemoveTrapTimeUp(int dir)
	{
	}

	public virtual void SetPosTrapStop(int dir, float posX, float posZ)
	{
	}

	public virtual void Disconnected(bool isDisconnect)
	{
		playerState.isDisconnected = isDisconnect;
	}

	protected virtual IEnumerator StartCastSkill(WaitForSeconds waitCast, WaitForSeconds waitSkill, bool isShowAni = true)
	{
		playerState.isUseSkill = true;
		if (isShowAni)
		{
			AnimationSkill();
		}
		yield return waitCast;
		playerState.isUseSkill = false;
		ProcessSkill(waitSkill);
	}

	protected virtual void ProcessSkill(WaitForSeconds waitSkill)
	{
	}

	protected virtual IEnumerator DisableSkillIE(WaitForSeconds waitSkill)
	{
		yield return waitSkill;
	}

	protected void AnimationSkill()
	{
	}

	public void SetAniIdel()
	{
	}

	public void ResetAni()
	{
	}

	public virtual void StunByLoki(PlayerBehavior player, bool isStun, float time)
	{
	}

	public virtual void StunByWonder(PlayerBehavior player, float time)
	{
	}

	public virtual void FreezeInMap(AbstractCharacterBehavior character)
	{
	}

	public virtual void FreezeInMap(AbstractCharacterBehavior character, float time)
	{
	}

	public virtual void MagicInMap(PlayerBehavior player)
	{
	}

	public virtual void UpSpeedInMap(PlayerBehavior player)
	{
	}

	public virtual void MoreBombInMap(PlayerBehavior player)
	{
	}

	public virtual void UpRangeItemInMap(PlayerBehavior player)
	{
	}

	public virtual void OpenEffectItemInMap(int typeItem, int number)
	{
	}

	public virtual void ActiveBombTimer(PlayerBehavior player)
	{
	}

	public virtual void Shield(PlayerBehavior player)
	{
	}

	public virtual void ThroughWall(PlayerBehavior player)
	{
	}

	public virtual void ShootRocketBomb(PlayerBehavior player)
	{
	}

	public virtual void PushBomb(PlayerBehavior player)
	{
	}

	public virtual void UpHp(PlayerBehavior player)
	{
	}

	public virtual void NeedleWater(PlayerBehavior player)
	{
	}

	public virtual void IceHammer(PlayerBehavior player)
	{
	}

	public virtual void MatrixPower(List<Enemy> listEnemy, int damage)
	{
	}

	public virtual void FreezeAllEnemy()
	{
	}

	public virtual void EffectIceOfBoss(float damage)
	{
	}
}

/// <summary>
/// The hero's animation calls (fire-and-forget triggers on the prefab's animator).
/// </summary>
public class AniPlayerController
{
	private PlayerBehavior player;

	public AniPlayerController(PlayerBehavior player)
	{
		this.player = player;
	}

	private Animator animator
	{
		get
		{
			return player.publicController != null ? player.publicController.animator : null;
		}
	}

	public void Move()
	{
		if (animator != null)
		{
			animator.SetBool("Move", true);
		}
	}

	public void Idle()
	{
		if (animator != null)
		{
			animator.SetBool("Move", false);
		}
	}

	public void SetAniSkillEnd()
	{
		if (animator != null)
		{
			animator.SetTrigger("SkillEnd");
		}
	}
}
