using System.Collections;
using UnityEngine;

/// <summary>
/// The Captain hero in campaign and PVE.
/// </summary>
public class CaptainOffline : PlayerOffline
{
}
