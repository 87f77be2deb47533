/*
 * Cupboard hotspot with two fixed text replies: one for Examine, one for Interact.
 */
using UnityEngine;

public class VanZandtOfficeCupboardScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3578);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3579);
	}
}
