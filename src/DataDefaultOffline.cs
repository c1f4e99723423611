using UnityEngine;

/// <summary>
/// The Default hero prefab's skill effect.
/// </summary>
public class DataDefaultOffline : MonoBehaviour
{
	public GameObject fxSkill;
}
