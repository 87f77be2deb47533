/*
 * Examining the exit shows one line; interacting walks the protagonist to the exit point first and
 * then queues loading level 24.
 */
using UnityEngine;

public class COHExitScript : ObjectInteractive {

	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4035);
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3(6.38f, 0.0f, 21.89f), true);
		QueueLevelLoad(24);
	}
}
