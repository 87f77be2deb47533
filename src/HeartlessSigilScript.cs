/*
 * Handles the sigil: examining turns Nelly toward it and queues two lines in order, while
 * interacting queues one line without turning her.
 */
using UnityEngine;

public class HeartlessSigilScript : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(5081);
		QueueDisplayStringWithNumber(5082);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(5083);
	}
}
