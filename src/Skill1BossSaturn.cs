// The game's own Skill1BossSaturn: the storm Saturn throws at the player.
using System.Collections;
using UnityEngine;

/// <summary>
/// Thrown from Saturn's mouth, it flies to where the player stood when it was thrown and hurts the player once
/// on contact; then it goes back to the effectStorm pool it is taken from.
/// </summary>
public class Skill1BossSaturn : MonoBehaviour
{
	public float damage;
	public float speed = 2f;
	public float timeLife = 2f;
	private Vector3 target;
	private bool isAttack;
	private WaitForSeconds waitLife;

	private void OnEnable()
	{
		isAttack = false;
		target = MainManage.instance.player.transform.position;
		waitLife = new WaitForSeconds(timeLife);
		StartCoroutine(IEDisable());
	}

	private void Update()
	{
		Vector3 position = transform.position;
		target.y = position.y;
		transform.position = Vector3.MoveTowards(position, target, speed * Time.deltaTime);
		PlayerBehavior player = MainManage.instance.player;
		if (!isAttack && Helper.GetDistance(transform.position, new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z)) < 0.2f)
		{
			isAttack = true;
			player.HP(damage);
		}
	}

	private IEnumerator IEDisable()
	{
		yield return waitLife;
		MainManage.instance.poolManager.effectStorm.Store(gameObject);
		gameObject.SetActive(false);
	}
}
