/*
 * Examining queues a message. Interacting walks the protagonist to the bin, turns them upward,
 * queues a message and turns them back down.
 */
using UnityEngine;

public class CabinBinScript : ObjectInteractive {

	public CabinBinScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(3273);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		MoveNellyToPosition(new Vector3(0.43f,-4.57f,21.5f),true);
		QueueAnimationForProtagonist("Upward");
		QueueDisplayStringWithNumber(3274);
		QueueAnimationForProtagonist("Downward");
	}
}
