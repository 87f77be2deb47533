/*
 * Airships that answer with text only: Examine faces Nelly toward them with one line, and Interact
 * shows two lines without turning her.
 */
using UnityEngine;

public class PromenadeAirshipsScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3501);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3502);
		QueueDisplayStringWithNumber(3503);
	}
	
}
