// The game's own SkillMeteorite: one of the meteorites Saturn drops on free cells.
using System.Collections;
using UnityEngine;

/// <summary>
/// Falls for timeFall seconds onto the cell it is placed on, hurts the player standing there, and goes back to
/// the meteorite pool it is taken from.
/// </summary>
public class SkillMeteorite : MonoBehaviour
{
	public float dame;
	public float timeFall = 1f;
	public float timeEnd = 0.5f;

	private void OnEnable()
	{
		StartCoroutine(IEFall());
	}

	private IEnumerator IEFall()
	{
		yield return new WaitForSeconds(timeFall);
		MapControl mapControl = MainManage.instance.mapController;
		if (mapControl.GetIndexCell(transform.position) == MainManage.instance.player.indexCellPlayer)
		{
			MainManage.instance.player.HP(dame);
		}
		yield return new WaitForSeconds(timeEnd);
		MainManage.instance.poolManager.meteorite.Store(gameObject);
		gameObject.SetActive(false);
	}
}
