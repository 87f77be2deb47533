/*
 * Examining the board turns the character toward it and queues two lines; interacting queues one
 * other line without turning.
 */
using UnityEngine;

public class RacesBoardScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3301);
		QueueDisplayStringWithNumber(3302);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3307);
	}
}
