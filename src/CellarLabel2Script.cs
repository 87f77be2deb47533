/*
 * Picking this label up does a crouching collect of this object and also adds the items named
 * "Label 5" and "Label 6" to the inventory, with touch blocked throughout.
 */
using UnityEngine;

public class CellarLabel2Script : ObjectInteractive {

	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3795);
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3(-2.864621f, -4.557802f, 21.0f), true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("RightDownward");
		QueueDisplayStringWithNumber(3796);
		CollectToInventoryCrouch();
		CollectToInventory("Label 5");
		CollectToInventory("Label 6");
		QueueWait(0.7f);
		QueueUnblockTouchEvent();
	}
}
