/*
 * A pickup label: examining shows a line, and interacting walks over, faces left-upward, collects
 * it with a crouch and shows a line, with short waits between the steps.
 */
using UnityEngine;

public class CellarLabel1Script : ObjectInteractive {

	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		QueueDisplayStringWithNumber(3793);
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3(-4.21968f, -2.79387f, 21.0f), true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("LeftUpward");
		CollectToInventoryCrouch();
		QueueWait(0.1f);
		QueueAnimationForProtagonist("Downward");
		QueueWait(0.2f);
		QueueDisplayStringWithNumber(3794);
		QueueWait(0.1f);
		QueueUnblockTouchEvent();
	}
}
