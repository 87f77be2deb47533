/*
 * Interacting makes Nelly crouch inside a touch block. "Filthy Fleece" goes into the inventory
 * while "Ragged Fleece" is hidden, and rqRagInvisible records the pickup. Examining shows one
 * string.
 */
using UnityEngine;

public class RQRagScript : ObjectInteractive{

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3205);
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		MoveNellyToPosition (new Vector3 (18.47f, -2.8f, 21.99f), true);
		QueueBlockTouchEvent ();
		QueueAnimationForProtagonist ("RightDownward");
		QueueDisplayStringWithNumber (3206);
		QueueWait (0.5f);
		QueueHalflongCrouchAnimation ();
		QueuePlop ();
		// The inventory name is not the same as the name of the scene object hidden on the next
		// line.
		CollectToInventory ("Filthy Fleece");
		QueueMakeInvisibleByName ("Ragged Fleece");
		QueueSetFlag ("rqRagInvisible", true);
		QueueWait (0.5f);
		QueueAnimationForProtagonist ("Downward");
		QueueDisplayStringWithNumber (3207);
		QueueDisplayStringWithNumber (3208);
		QueueUnblockTouchEvent ();
	}
}
