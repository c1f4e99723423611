using System.Collections;
using UnityEngine;

/// <summary>
/// The Loki hero in campaign and PVE.
/// </summary>
public class LokiOffline : PlayerOffline
{
}
