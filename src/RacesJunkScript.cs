/*
 * Examining and interacting each turn the character toward the junk and queue one line, a
 * different line for each action.
 */
using UnityEngine;

public class RacesJunkScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3305);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3306);
	}
}
