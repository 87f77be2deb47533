/*
 * Handles the right floorboard. Without a moved stool, interacting walks onto it and queues a
 * see-saw: the right board goes down, the left one rises unlocked, and then the protagonist steps
 * off and both boards return. Using the Stool item instead places the stool on the board so the
 * left end stays raised. This sets movedStool both as a flag and on CabinBG, so the background
 * stops toggling the board.
 */
using UnityEngine;

public class CabinFloorboard2Script : ObjectInteractive {

	public CabinFloorboard2Script() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3248);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		// Once movedStool is set, a plain interaction does nothing.
		if (!GetFlag("movedStool")) {	
			MoveNellyToPosition(new Vector3(2.18f,-4.41f,21.99f),true);
			QueueBlockTouchEvent();
			QueueWait(0.1f);
			QueueMakeInvisibleByName("FloorboardRightUp");
			QueueMakeVisibleByName("FloorboardLeftUnlocked");
			QueueMakeInvisibleByName("FloorboardLeftNormal");
			QueueAnimationForProtagonist("Downward");
			QueueSetFlag ("BoardDownVisible",true);
			QueueSetFlag ("BoardUpVisible",true);

			QueueWait(1.0f);
			QueueAnimationForProtagonist("LeftDownward");
			QueueDisplayStringWithNumber(3247);

			QueueWait(1.5f);
			MoveNellyToPosition(new Vector3(1.2f,-4.4f,21.99f));

			QueueAnimationForProtagonist("Downward");
			QueueMakeVisibleByName("FloorboardRightUp");
			QueueMakeVisibleByName("FloorboardLeftNormal");
			QueueMakeInvisibleByName("FloorboardLeftUnlocked");
			// Both flags go back to false, matching what CabinBG.UnliftFloorboard sets.
			QueueSetFlag ("BoardDownVisible",false);
			QueueSetFlag ("BoardUpVisible",false);
            QueueUnblockTouchEvent();
        }
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName,
										   string activeInventory) {
		if (activeInventory.Equals("Stool")) {
			MoveNellyToPosition(new Vector3(1.17f,-4.55f,21.00f),true);
            QueueBlockTouchEvent();
            QueueAnimationForProtagonist("RightDownward");
			QueueWait(0.3f);
			QueueHalflongCrouchAnimation();
			// The stool is beamed and shown only if its object and its MoveObject exist. The flags
			// and board changes below happen either way.
			GameObject stoolObj=(theCalls.GameObjectFind("Stool"));
			if (stoolObj!=null) {
				MoveObject mo = stoolObj.GetComponent<MoveObject>();
				if (mo != null) {
					QueueBeamObjectToPosition("Stool",new Vector3(1.99f,-4.20f,21.9f));
					QueueMakeVisible(mo);
				}
			}
			QueueSetFlag("BoardDownVisible",true);
			QueueSetFlag("BoardUpVisible",true);
			QueueMakeInvisibleByName("FloorboardRightUp");
			QueueMakeVisibleByName("FloorboardLeftUnlocked");
			QueueMakeInvisibleByName("FloorboardLeftNormal");
			QueueDoSoundEffect("bump",true);
			QueueSetFlag("BoardUpVisible",true);
			QueueSetFlag("movedStool",true);
			// The CabinBG field is set at once while the flag is only queued, so the background's
			// Update stops reacting to position right away.
			CabinBG theBG = theCalls.FindBackgroundObject().GetComponent<CabinBG>();
			if (theBG) {
				theBG.movedStool=true;
			}
            // The active item is cleared at once, before any of the queued sequence plays.
            theCalls.ResetActiveItemInInventory();
			QueueUnblockTouchEvent();
		} else {
			QueueDisplayStringWithNumber(3260);
		}
	}
}
