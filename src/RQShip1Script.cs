/*
 * Examining turns Nelly toward this object and shows one string. Interacting shows another without
 * moving her.
 */
using UnityEngine;

public class RQShip1Script : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3203);
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber (3204);
	}
}
