/*
 * Hombre hotspot. Examining turns the protagonist toward it and shows text 3073. Interacting walks
 * her to the table spot, faces her right-upward and starts the dHombre_root dialogue.
 */
using UnityEngine;

public class WOSHombreScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3073);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-0.77f, -3.82f, 21.8f));
		QueueAnimationForProtagonist("RightUpward");
		QueueDoDialogue("dHombre_root");
	}
}
