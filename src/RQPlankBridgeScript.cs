/*
 * Examining turns Nelly toward this object and shows one string. Interacting shows another and
 * then faces her downward.
 */
using UnityEngine;

public class RQPlankBridgeScript : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3236);
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber (3237);
		QueueAnimationForProtagonist ("Downward");
	}
}
