/*
 * Examine calls NellyLookingDirectionTowardsThisObject and queues a numbered string; Interact
 * walks the protagonist to the exit, turns them LeftUpward and queues loading level 11.
 */
using UnityEngine;

public class GroatChambersExitScript : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3647);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		MoveNellyToPosition(new Vector3(-14.835f, -3.174f, 21.99f), true);
		QueueAnimationForProtagonist("LeftUpward");
		QueueLevelLoad(11);
    }
}
