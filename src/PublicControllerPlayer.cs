using UnityEngine;
using UnityEngine.UI;

// The hero prefab's shared parts: its type and id, the HP bar, the animator and the skill materials.
public class PublicControllerPlayer : MonoBehaviour
{
	public TYPE_PLAYER_HEROS typePlayer;
	public int idPlayer;
	public Image imgHp;
	public Image imgBorderHp;
	public Animator animator;
	public Material[] listMatSkill;
	public Material[] listPrefabMatSkill;
	public SkinnedMeshRenderer skinnedMessPlayer;
	public Transform transformModel;
	public Transform transformSubHp;
	public GameObject prefabsBombDefault;
	public bool isPlayerPVE;

	public void SetUiHp(float hp, float max)
	{
		if (imgHp != null)
		{
			imgHp.fillAmount = hp / max;
		}
	}

	public void HideSkinSkill()
	{
		if (listMatSkill != null && listPrefabMatSkill != null && listMatSkill.Length > 1 && listPrefabMatSkill.Length > 0)
		{
			listMatSkill[1] = listPrefabMatSkill[0];
			if (skinnedMessPlayer != null)
			{
				skinnedMessPlayer.materials = listMatSkill;
			}
		}
	}
}
