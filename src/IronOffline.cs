using System.Collections;
using UnityEngine;

/// <summary>
/// The Iron hero in campaign and PVE.
/// </summary>
public class IronOffline : PlayerOffline
{
}
