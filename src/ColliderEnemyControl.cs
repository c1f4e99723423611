/*
 * Deals contact damage from an enemy's collider to the player. Each frame it checks that the enemy
 * is alive and able to attack, the player is alive and the two are under 0.2 units apart. It then
 * plays the attack, deals the enemy's damage once and blocks further hits for 1 s through
 * enemyState.isAttack.
 */
using System.Collections;
using UnityEngine;

public class ColliderEnemyControl : MonoBehaviour
{
	public Enemy enemyBehavior;

	private PlayerBehavior playerOffline;

	private WaitForSeconds timeReturnActiveAttack = new WaitForSeconds(1f);

	private void Start()
	{
		playerOffline = MainManage.instance.player;
	}

	private void ProcessCollider()
	{
		// The player may not exist yet at Start, so it is looked up again each frame until found.
		if (playerOffline == null)
		{
			playerOffline = MainManage.instance.player;
			if (playerOffline == null)
			{
				return;
			}
		}
		if (enemyBehavior.enemyState.isDie)
		{
			return;
		}
		if (playerOffline.playerState.isDie)
		{
			return;
		}
		if (!(Helper.GetDistance(base.transform.position, playerOffline.transform.position) < 0.2f) || !enemyBehavior.enemyState.isAttack)
		{
			return;
		}
		if (enemyBehavior.typeDragon != TypeDragon.NULL || enemyBehavior.typeEnemyFeature != TypeEnemyFeature.NULL || enemyBehavior.typeMonster != TypeMonster.NULL)
		{
			enemyBehavior.SetMotionSuprise();
		}
		StartCoroutine(ActiveAttack());
		enemyBehavior.SetAniAttack();
		// Cleared at once so the frames within the 1 s window skip damage; ActiveAttack restores
		// it.
		enemyBehavior.enemyState.isAttack = false;
		playerOffline.HP(enemyBehavior.characterInfo.damage);
	}

	private void Update()
	{
		ProcessCollider();
	}

	private IEnumerator ActiveAttack()
	{
		yield return timeReturnActiveAttack;
		enemyBehavior.enemyState.isAttack = true;
	}
}
