using System.Collections;
using UnityEngine;

/// <summary>
/// The local Captain hero in PVP.
/// </summary>
public class CaptainMineController : PlayerMineController
{
}
