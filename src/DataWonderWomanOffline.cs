using UnityEngine;

/// <summary>
/// The Wonder Woman hero prefab's rope and stun effects.
/// </summary>
public class DataWonderWomanOffline : MonoBehaviour
{
	public GameObject FxRopeSkill;
	public GameObject FxRopeSkillDown;
	public GameObject FxStun1Skill;
	public GameObject FxStun2Skill;

	/// <summary>
	/// Hides the rope and the stun effects until a cast shows them.
	/// </summary>
	public void InitSkillWonderWoman()
	{
		Hide(FxRopeSkill);
		Hide(FxRopeSkillDown);
		Hide(FxStun1Skill);
		Hide(FxStun2Skill);
	}

	private void Hide(GameObject obj)
	{
		if (obj != null)
		{
			obj.SetActive(false);
		}
	}
}
