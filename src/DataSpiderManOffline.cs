using UnityEngine;

/// <summary>
/// The Spider-Man hero prefab's four webs, one per grid direction.
/// </summary>
public class DataSpiderManOffline : MonoBehaviour
{
	public FXSkillSpiderMan effectSkillSpiderManTop;
	public FXSkillSpiderMan effectSkillSpiderManBottom;
	public FXSkillSpiderMan effectSkillSpiderManLeft;
	public FXSkillSpiderMan effectSkillSpiderManRight;

	/// <summary>
	/// Frees the webs from the hero, so that they stay where they land, and hides them.
	/// </summary>
	public void InitSkillSpiderMan()
	{
		InitWeb(effectSkillSpiderManTop);
		InitWeb(effectSkillSpiderManBottom);
		InitWeb(effectSkillSpiderManLeft);
		InitWeb(effectSkillSpiderManRight);
	}

	private void InitWeb(FXSkillSpiderMan web)
	{
		if (web != null)
		{
			web.transform.SetParent(null, true);
			web.gameObject.SetActive(false);
		}
	}
}
