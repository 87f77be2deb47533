/*
 * Gives the map a two-string examine with Nelly facing it, and a one-string interact that does not
 * turn her.
 */
using UnityEngine;

public class VanZandtOfficeMapScript : ObjectInteractive 
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3582);
		QueueDisplayStringWithNumber(3583);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3584);
	}
}
