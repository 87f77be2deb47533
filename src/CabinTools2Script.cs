/*
 * Examining turns toward the object and queues message 5019. Interacting queues message 3266.
 */
using UnityEngine;

public class CabinTools2Script : ObjectInteractive {

	public CabinTools2Script() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();					
		QueueDisplayStringWithNumber(5019);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(3266);
	}
}
