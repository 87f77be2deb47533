/*
 * When knowsBaronDest and knowsRightShip are both set, interacting only queues a message.
 * Otherwise it walks to the logbook, queues a message, and invokes ShowLogbook last in the queue.
 */
using UnityEngine;

public class CabinLogBookScript : ObjectInteractive {

	public CabinLogBookScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3287);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {

		if (GetFlag("knowsBaronDest") && GetFlag("knowsRightShip")) {
			QueueDisplayStringWithNumber(3289);
		} else {
			MoveNellyToPosition(new Vector3(1.39f,-4.35f,21.90f),true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("RightUpward");
			QueueDisplayStringWithNumber(3288);
			QueueUnblockTouchEvent();
			QueueInvokeInThisObject("ShowLogbook");		
		}
	}

	/// <summary>
	/// Called through its name string, so renaming it breaks the queued invoke. It sets
	/// knowsBaronDest and opens the log book close-up overlay.
	/// </summary>
	private void ShowLogbook() {
		SetFlag("knowsBaronDest",true);
		NCGUI.LoadAndShowOverlayFromResources("CloseUp Log Book",null);
	}
}
