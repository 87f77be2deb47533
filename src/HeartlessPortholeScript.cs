/*
 * Handles the porthole: examining turns Nelly toward it and queues one line, while interacting
 * queues another line without turning her.
 */
using UnityEngine;

public class HeartlessPortholeScript : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber(4134);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4135);
	}
}
