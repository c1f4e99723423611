using System.Collections;
using UnityEngine;

/// <summary>
/// The Default hero in campaign and PVE.
/// </summary>
public class DefaultOffline : PlayerOffline
{
}
