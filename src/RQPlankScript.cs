/*
 * Interacting walks Nelly over, plays the pick-up animation, adds Plank to the inventory and hides
 * the scene's Plank, all inside a touch block. Examining turns her toward the "Plank" object and
 * shows three strings.
 */
using UnityEngine;

public class RQPlankScript : ObjectInteractive {
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		MoveNellyToPosition (new Vector3 (-17.46f, -5.04f, 21.99f), true);
		QueueBlockTouchEvent ();
		QueueAnimationForProtagonist ("Upward");
		QueueDisplayStringWithNumber (3189);
		QueueHalflongInteractAnimation ();
		QueuePlop ();
		QAnimForObjectName ("Interact", "Plank");
		CollectToInventory ("Plank");
		QueueWait (0.5f);
		QueueMakeInvisibleByName("Plank");
		QueueWait (0.5f);
		QueueUnblockTouchEvent ();
	}


	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsObject ("Plank");
		QueueDisplayStringWithNumber (3243);
		QueueDisplayStringWithNumber (3244);
		QueueDisplayStringWithNumber (3245);
	}
}
