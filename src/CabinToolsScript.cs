/*
 * Examining blocks touches and plays five messages in a row, turning the protagonist downward
 * after the second one. Interacting queues the same single message that CabinTools2Script uses.
 */
using UnityEngine;

public class CabinToolsScript : ObjectInteractive {

	public CabinToolsScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueBlockTouchEvent();
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3261);
		QueueDisplayStringWithNumber(3262);
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(3263);
		QueueDisplayStringWithNumber(3264);
		QueueDisplayStringWithNumber(3265);
		QueueUnblockTouchEvent();
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(3266);
	}
}
