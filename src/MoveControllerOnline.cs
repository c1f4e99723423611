using UnityEngine;

/// <summary>
/// The PVP heroes' mover. The local hero walks by the joystick as offline; an opponent walks to
/// the positions the server sends (op 130, posY being the board's z) at its own speed. Blinks,
/// through-wall ends and reconnect snapshots put a hero straight on its new place.
/// </summary>
public class MoveControllerOnline : MoveController
{
	public bool isRemote;
	private Vector3 target;
	private bool isHaveTarget;

	public override void UpdateMove()
	{
		if (!isRemote)
		{
			base.UpdateMove();
			return;
		}
		if (!isHaveTarget)
		{
			return;
		}
		Vector3 pos = transform.position;
		Vector3 delta = target - pos;
		delta.y = 0;
		float step = (characterInfo.speedForSkill > 0 ? characterInfo.speedForSkill : characterInfo.speed) * Time.fixedDeltaTime;
		if (delta.magnitude <= step)
		{
			pos.x = target.x;
			pos.z = target.z;
			transform.position = pos;
			isHaveTarget = false;
			playerController.playerState.isMove = false;
			playerController.aniController.Idle();
			return;
		}
		playerController.quanternion = Quaternion.LookRotation(delta);
		playerController.transCharacter.rotation = Quaternion.Slerp(playerController.transCharacter.rotation, playerController.quanternion, Time.deltaTime * 20);
		transform.position = pos + delta.normalized * step;
		playerController.playerState.isMove = true;
		playerController.aniController.Move();
	}

	public override void OnMove(DataMovePVP data)
	{
		if (!isRemote)
		{
			return;
		}
		target = new Vector3(data.posX, transform.position.y, data.posY);
		isHaveTarget = true;
	}

	public override void OnForceMove(int index)
	{
		OnforceMove(mapController.listPositionCell[index]);
	}

	public override void OnforceMove(Vector3 pos)
	{
		pos.y = transform.position.y;
		transform.position = pos;
		isHaveTarget = false;
	}

	public override void FinishThroughWall(DataFinishThroughWall data)
	{
		playerController.playerState.isThroughWall = false;
		OnforceMove(new Vector3(data.posX, transform.position.y, data.posZ));
	}
}
