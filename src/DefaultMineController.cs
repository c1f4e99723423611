using System.Collections;
using UnityEngine;

/// <summary>
/// The local Default hero in PVP.
/// </summary>
public class DefaultMineController : PlayerMineController
{
}
