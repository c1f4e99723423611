using System.Collections;
using UnityEngine;

/// <summary>
/// The local Wolf hero in PVP.
/// </summary>
public class WolfMineController : PlayerMineController
{
}
