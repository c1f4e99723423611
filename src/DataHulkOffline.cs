using UnityEngine;

/// <summary>
/// The Hulk hero prefab's skill effect.
/// </summary>
public class DataHulkOffline : MonoBehaviour
{
	public GameObject fxSkill;
}
