using System.Collections;
using UnityEngine;

/// <summary>
/// An opponent's Wonder hero in PVP.
/// </summary>
public class WonderTheirController : PlayerThierController
{
}
