/*
 * Examining turns the protagonist toward this object and queues a message. Interacting only queues
 * a different message.
 */
using UnityEngine;

public class CabinCalendarScript : ObjectInteractive {

	public CabinCalendarScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3275);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(3276);
	}
}
