/*
 * Examining and interacting show fixed strings. Using any inventory item here is passed on to the
 * RQNestScript of the "Crow's Nest" object, so item use on the mast acts just as it does on the
 * nest.
 */
using UnityEngine;

public class RQMastScript : ObjectInteractive {
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
			QueueDisplayStringWithNumber (3165);
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber (3166);
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory){
		GameObject viewPoint = theCalls.GameObjectFind ("Crow's Nest");
		if (viewPoint) {
			RQNestScript nest = viewPoint.GetComponent<RQNestScript> ();
			if (nest) {
				nest.InteractInventory (hit, posAName, activeInventory);
			}
		}
	}
}
