/*
 * Examining turns the protagonist toward the sails and queues a message. Interacting queues a
 * different one.
 */
using UnityEngine;

public class CabinSailsScript : ObjectInteractive {

	public CabinSailsScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3267);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(3268);
	}
}
