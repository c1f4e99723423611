using UnityEngine;

/// <summary>
/// The Hawkeyes hero prefab's skill parts: the cast effect and the arrow, which flies on its own
/// once shot.
/// </summary>
public class DataHawkeyesOffline : MonoBehaviour
{
	public GameObject fxUseSkill;
	public GameObject skillHawkeyes;

	/// <summary>
	/// Frees the arrow from the hero, so that it keeps its own path once shot, and hides it.
	/// </summary>
	public void InitSkill()
	{
		if (skillHawkeyes != null)
		{
			skillHawkeyes.transform.SetParent(null, true);
			skillHawkeyes.SetActive(false);
		}
		if (fxUseSkill != null)
		{
			fxUseSkill.SetActive(false);
		}
	}
}
