using System.Collections;
using UnityEngine;

/// <summary>
/// The local Wonder hero in PVP.
/// </summary>
public class WonderMineController : PlayerMineController
{
}
