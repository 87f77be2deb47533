/*
 * Gives the ladder two one-string responses, turning Nelly toward it first in both cases.
 */
using UnityEngine;

public class VanZandtOfficeLadderScript : ObjectInteractive 
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3592);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3593);
	}
}
