/*
 * Holds a map type and cell positions; its constructor and Init are empty.
 */
using UnityEngine;

public class MapPVPController : MonoBehaviour
{

    public MapPVPController()
    {
    }

    public TypeMap typeMap { get; set; }

    public Vector3[] listPositionCell { get; set; }

    public void Init()
    {
    }
}
