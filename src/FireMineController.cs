using System.Collections;
using UnityEngine;

/// <summary>
/// The local Fire hero in PVP.
/// </summary>
public class FireMineController : PlayerMineController
{
}
