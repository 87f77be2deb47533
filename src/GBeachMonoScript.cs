/*
 * Makes examining and interacting with this beach object do nothing.
 */
using UnityEngine;

public class GBeachMonoScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{

	}

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{

	}
}
