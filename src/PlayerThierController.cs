using System.Collections;
using UnityEngine;

/// <summary>
/// An opponent's PVP hero: it walks to the positions the server sends (op 130), counts its bombs
/// from the server's place and explode messages, and plays the skills the server reports.
/// </summary>
public class PlayerThierController : PlayerBehavior
{
	protected WaitForSeconds timeWaitCountdowmSkill;

	protected override MoveController CreateMoveController()
	{
		MoveControllerOnline move = gameObject.AddComponent<MoveControllerOnline>();
		move.isRemote = true;
		return move;
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		if (characterInfo == null || playerState.isDie)
		{
			return;
		}
		moveController.UpdateMove();
		UpdateIndexCell();
	}

	public override void PlaceBomb()
	{
		characterInfo.tempQuantityBomb++;
	}

	public override void HP(float hp)
	{
		SetHpFromServer(hp);
	}

	public override void Skill()
	{
		if (startCastSkillIE != null)
		{
			StopCoroutine(startCastSkillIE);
		}
		startCastSkillIE = StartCastSkill(timeWaitAnimation, timeWaitCountdowmSkill);
		StartCoroutine(startCastSkillIE);
	}

	public override void Skill(DataActiveSkillPVP data)
	{
		Skill();
	}
}
