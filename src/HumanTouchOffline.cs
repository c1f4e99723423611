using System.Collections;
using UnityEngine;

/// <summary>
/// The HumanTouch hero in campaign and PVE.
/// </summary>
public class HumanTouchOffline : PlayerOffline
{
}
