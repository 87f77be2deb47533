/*
 * Examining turns Nelly toward this object and shows two strings. Interacting shows one string
 * without moving her.
 */
using UnityEngine;

public class RQRowBoatScript : ObjectInteractive {
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3226);
		QueueDisplayStringWithNumber (3227);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber (3228);
	}
}
