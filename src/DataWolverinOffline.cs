using UnityEngine;

/// <summary>
/// The Wolverin hero prefab's skill effect.
/// </summary>
public class DataWolverinOffline : MonoBehaviour
{
	public GameObject fxSkill;
}
