/*
 * Interacting walks Nelly to a fixed spot, faces her right-downward and starts the dGannet_root
 * dialogue. Examining turns her toward this object and shows one string.
 */
using UnityEngine;

public class RQGannetScript : ObjectInteractive{

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
			MoveNellyToPosition (new Vector3 (4.91f, -3.71f, 21.99f), true);
			QueueAnimationForProtagonist ("RightDownward");
			QueueDoDialogue ("dGannet_root");
	}
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
			QueueDisplayStringWithNumber (2659);
	}
}
