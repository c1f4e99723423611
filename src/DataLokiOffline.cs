using UnityEngine;

/// <summary>
/// The Loki hero prefab's skill effect (a GameObject carrying FXSkillLoki).
/// </summary>
public class DataLokiOffline : MonoBehaviour
{
	public GameObject PerfabFXSkill;
}
