using UnityEngine;

/// <summary>
/// The PVE bot's mover: picks its next cell with the PVE searches and walks there.
/// </summary>
public class PlayerPVEMove : MoveController
{
}
