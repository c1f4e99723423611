using System.Collections;
using UnityEngine;

/// <summary>
/// The Hawkeyes hero in campaign and PVE.
/// </summary>
public class HawkeyesOffline : PlayerOffline
{
}
