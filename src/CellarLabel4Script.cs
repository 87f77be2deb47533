/*
 * Unlike the other cellar labels, this one is collected without the crouch step, while facing
 * upward, after a line is shown.
 */
using UnityEngine;

public class CellarLabel4Script : ObjectInteractive {

	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3799);
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3(3.0f, -2.91f, 21.0f), true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("Upward");
		QueueDisplayStringWithNumber(3800);
		CollectToInventory();
		QueueWait(0.5f);
		QueueUnblockTouchEvent();
	}
}
