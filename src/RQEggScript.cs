/*
 * Interacting and examining each turn Nelly toward this object and show one fixed string, a
 * different one for each action.
 */
using UnityEngine;

public class RQEggScript : ObjectInteractive{

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3239);
	}
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
			QueueDisplayStringWithNumber (3240);
	}
}
