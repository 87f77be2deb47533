using UnityEngine;

/// <summary>
/// Left floorboard: stuck until the stool holds down the right one; then it opens once to give the
/// pills and can be put back.
/// </summary>
public class CabinFloorboard1Script : ObjectInteractive {

	public CabinFloorboard1Script() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		if (GetFlag("BoardOpenVisible")) {
			QueueDisplayStringWithNumber(3249);
		} else {
			QueueDisplayStringWithNumber(3248);
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		bool mStool = GetFlag("movedStool");
		// Each branch below needs a different mix of these three flags; the first that matches
		// wins.
		bool boardOpen = GetFlag("BoardOpenVisible");
		bool boardBack = GetFlag("boardBack");

		// if we haven't moved it and board is closed, we haven't opened it
		if (!mStool && !boardBack) {
			MoveNellyToPosition(new Vector3(0.2157716f,-4.737666f,21.0f));

			QueueAnimationForProtagonist("LeftDownward");
			
			// seems funny but do this only the first time
			if (!GetFlag("triedOpeningFloorboard")) {
				QueueCrouchAnimation();
				QueueSetFlag("triedOpeningFloorboard",true);
			}

			// can't get it open

			QueueWait(0.5f);
			QueueDisplayStringWithNumber(3251);
		} else if (mStool && !boardOpen && !boardBack) {
			// then we've moved it and can open, but not moved back
			MoveNellyToPosition(new Vector3(0.2157716f,-4.737666f,21.0f));
			QueueBlockTouchEvent();

			QueueAnimationForProtagonist("LeftDownward");
			QueueHalflongCrouchAnimation();
			QueueSetFlag("BoardUpVisible",false);
			QueueSetFlag("BoardOpenVisible",true);
			QueueMakeVisibleByName("FloorboardLeftOpen");
			QueueMakeInvisibleByName("FloorboardLeftNormal");
			QueueMakeInvisibleByName("FloorboardLeftUnlocked");
			QueueDoSoundEffect("bump",true);

			QueueWait(0.4f);
			QueueDisplayStringWithNumber(3252);
			QueueDisplayStringWithNumber(3253);
			QueueHalflongCrouchAnimation();
			QueuePlop();

			// Called at once, not queued; the pill is in the inventory before the animations end.
			CollectToInventory("Pills");

			QueueWait(1.0f);
			QueueDisplayStringWithNumber(3254);
			QueueUnblockTouchEvent();

		} else if (boardOpen) {
			// then we've checked this and should put it back
			if (!boardBack) {
				// we put it back
				QueueAnimationForProtagonist("Downward");
				QueueWait(0.2f);
				QueueDisplayStringWithNumber(3255);
				QueueBlockTouchEvent();
				QueueSetFlag("boardBack",true);
				MoveNellyToPosition(new Vector3(0.2157716f,-4.737666f,21.0f));
				QueueAnimationForProtagonist("LeftDownward");
				QueueHalflongCrouchAnimation();
				QueueDoSoundEffect("bump",true);
				QueueMakeInvisibleByName("FloorboardLeftOpen");
				QueueMakeVisibleByName("FloorboardLeftNormal");
				QueueUnblockTouchEvent();
			} else {
				// tell her we already did it once, why do it again?
				QueueDisplayStringWithNumber(3255);
			}
		}
	}

}
