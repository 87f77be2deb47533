/*
 * Interacting walks to the desk and, with touches blocked, queues the drawer sequence. A slide
 * sound and a half interact animation play, the closed drawer is swapped for the open one, a
 * message shows, and after two seconds the swap and sound are reversed. Examining only queues a
 * message.
 */
using UnityEngine;

public class CabinDeskScript : ObjectInteractive {

	public CabinDeskScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(3271);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		MoveNellyToPosition(new Vector3(1.39f,-4.35f,21.90f),true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("RightUpward");
		QueueDoSoundEffect("softWoodSlideSound_2");
		QueueHalflongInteractAnimation();
		QueueMakeInvisibleByName("CabinDrawerClosed");
		QueueMakeVisibleByName("CabinDrawerOpen");
		QueueIdleAnimation();
		QueueDisplayStringWithNumber(3272);
		QueueWait(2f);
		QueueDoSoundEffect("softWoodSlideSound_2");
		QueueHalflongInteractAnimation();
		QueueMakeVisibleByName("CabinDrawerClosed");
		QueueMakeInvisibleByName("CabinDrawerOpen");
		QueueIdleAnimation();
		QueueAnimationForProtagonist("Downward");
		QueueUnblockTouchEvent();
	}
}
