using System.Collections;
using UnityEngine;

/// <summary>
/// A PVE bot hero: HP and death (the last bot's death wins the match) and its own bombs.
/// </summary>
public class PlayerPVEController : PlayerBehavior
{
}
