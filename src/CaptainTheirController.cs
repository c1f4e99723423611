using System.Collections;
using UnityEngine;

/// <summary>
/// An opponent's Captain hero in PVP.
/// </summary>
public class CaptainTheirController : PlayerThierController
{
}
