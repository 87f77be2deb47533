/*
 * While doorOpen is unset, interacting walks to the door, plays the open animation, steps back,
 * and then queues setting doorOpen along with the door's animation and sound. Once the door is
 * open, interacting loads level 2. Examining chooses its message by the same flag.
 */
using UnityEngine;

public class CabinDoorScript : ObjectInteractive {

	public CabinDoorScript() {}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		if (!GetFlag("doorOpen")) {
			MoveNellyToPosition(new Vector3(-0.6f,-4.14f,21.50f));
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Upward");
			QueueInteractAnimation();
			QueueDoStepBackwardsToPositionWithSize(
					new Vector3(-0.6f,-4.95f,21.50f),0.882f,0.5f);
			QueueAnimationForProtagonist("Upward");

			// Because doorOpen is queued, it turns true only after the step-back. On later loads,
			// CabinBG hides the Door renderer based on this flag.
			QueueSetFlag("doorOpen",true);
			QueueAnimationWithNameForObjectName("Interact","Door");
			QueueDoDoorSound();
			QueueUnblockTouchEvent();
		} else {
			QueueLevelLoad(2);
		}
	}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		if (!GetFlag("doorOpen")) {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3269);
		} else {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3270);
		}
	}
}
