/*
 * Examining the cabin turns the character toward it and queues one line.
 */
using UnityEngine;

public class RQCabinScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4937);
	}
}
