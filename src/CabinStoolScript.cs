/*
 * Before movedStool is set, interacting picks up the stool. It sets gettingStool, walks over,
 * lowers the floorboard at once if it was shown lifted, and queues a crouch and the ActivateStool
 * call on FunctionCalls. gettingStool is cleared again at the end of the queue. After the stool is
 * moved, examining adds a second message and interacting gives a different one.
 */
using UnityEngine;

public class CabinStoolScript : ObjectInteractive {

	public CabinStoolScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3256);
		if (GetFlag("movedStool")) {
			QueueDisplayStringWithNumber(3257);
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		if (!GetFlag("movedStool")) {
			QueueBlockTouchEvent();
			// This is set at once rather than queued, so CabinBG.Update stops lifting the board
			// while the walk is still pending.
			SetFlag("gettingStool",true);
			MoveNellyToPosition(new Vector3(1.17f,-4.55f,21.00f));
			if (GetFlag("BoardUpVisible")) {
				MakeVisible("FloorboardRightUp");
				MakeInvisible("FloorboardLeftUnlocked",true);
				MakeVisible("FloorboardLeftNormal");
				DoSound("bump");
				SetFlag("BoardDownVisible",false);
				SetFlag("BoardUpVisible",false);
			}
			QueueAnimationForProtagonist("UpRight");
			QueueHalflongCrouchAnimation();
			QueueInvokeInFunctionCalls("ActivateStool");
			QueueWait(0.1f);
			QueueAnimationForProtagonist("Downward");
			QueueSetFlag("gettingStool",false);
			QueueWait(0.5f);
			QueueDisplayStringWithNumber(3258);
            QueueUnblockTouchEvent();
        } else {
			QueueDisplayStringWithNumber(3259);
		}
	}
}
