/*
 * Clearing the mess is one queued sequence: walk and crouch, hide Mess and show the right
 * floorboard, walk again and hide More Mess, then add Boards to the inventory and set clearedMess.
 * The sequence sits in the parameterless Interact, which needs no raycast hit.
 */
using UnityEngine;

public class CabinMessScript : ObjectInteractive {

	public CabinMessScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();

		QueueDisplayStringWithNumber(5010);
		QueueAnimationForProtagonist("Downward");
		QueueWait(0.2f);
		QueueDisplayStringWithNumber(5011);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		Interact();
	}

	public void Interact() {
		MoveNellyToPosition(new Vector3(-0.06f,-4.87f,21.90f),true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("Right");
		QueueHalflongCrouchAnimation();
		QueueMakeInvisibleByName("Mess");
		QueueMakeVisibleByName("FloorboardRightUp");
		QueueWait(0.8f);
		MoveNellyToPosition(new Vector3(1.641511f,-4.55731f,21.99f));
		QueueAnimationForProtagonist("Upward");
		QueueHalflongInteractAnimation();
		QueueMakeInvisibleByName("More Mess");
		QueueWait(0.3f);
		QueueAnimationForProtagonist("Downward");
		// The colliders are enabled at once and not queued, so the stool, logbook and desk can be
		// clicked before the animation ends. CabinBG enables the same colliders on later loads
		// when clearedMess is set.
		EnableCollider("Stool");
		EnableCollider("Logbook");
		EnableCollider("Desk");

		// let's say you find the boards here
		QueuePlop();
		CollectToInventory("Boards");
		QueueSetFlag("clearedMess",true);
		QueueUnblockTouchEvent();
	}
}
