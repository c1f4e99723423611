using System.Collections;
using UnityEngine;

/// <summary>
/// An opponent's PVP hero: moved from the server's op 130 positions and playing the skills the
/// server reports.
/// </summary>
public class PlayerThierController : PlayerBehavior
{
	protected WaitForSeconds timeWaitCountdowmSkill;

	protected override void Start()
	{
		base.Start();
	}
}
