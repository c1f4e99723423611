using System.Collections;
using UnityEngine;

/// <summary>
/// The Hulk hero in campaign and PVE.
/// </summary>
public class HulkOffline : PlayerOffline
{
}
