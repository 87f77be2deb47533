/*
 * Gives the shelf a two-string examine with Nelly facing it, and a one-string interact that leaves
 * her facing as she is.
 */
using UnityEngine;

public class VanZandtOfficeShelveScript : ObjectInteractive 
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3588);
		QueueDisplayStringWithNumber(3589);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3590);
	}
}
