/*
 * Examining shows one line; interacting walks over, faces right-downward, shows a line, collects
 * the label with a crouch and waits half a second before touch is unblocked.
 */
using UnityEngine;

public class CellarLabel3Script : ObjectInteractive {

	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3797);
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3(-2.156963f, -3.749596f, 21.0f), true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("RightDownward");
		QueueDisplayStringWithNumber(3798);
		CollectToInventoryCrouch();
		QueueWait(0.5f);
		QueueUnblockTouchEvent();
	}
}
