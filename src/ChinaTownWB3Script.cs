/*
 * Overrides Examine and Interact with empty bodies, so neither action queues anything.
 */
using UnityEngine;

public class ChinaTownWB3Script : ObjectInteractive
{
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}
}
