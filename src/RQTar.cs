/*
 * Interacting starts the dTar_root dialogue until tarWig is set, and after that shows two fixed
 * strings. Items are accepted only once heardExcuses or talkedAboutChestHair is set. Then the
 * Golden Fleece is traded for the Shirt behind a clock wipe, which sets hasLargeShirt and tarWig.
 * The Filthy Fleece gets its own string, and any other item, or any item before those flags are
 * set, gets 2658.
 */
using UnityEngine;

public class RQTar : ObjectInteractive {
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (2647);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		MoveNellyToPosition (new Vector3 ( -16.93f, -5.63f, 21.99f), true);
		QueueAnimationForProtagonist ("LeftDownward");
		if (!GetFlag ("tarWig")) {
			QueueDoDialogue ("dTar_root");
		} else {
			QueueDisplayStringWithNumber (2648);
			QueueDisplayStringWithNumber (2649);
		}
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory){
		if (GetFlag("heardExcuses") || GetFlag("talkedAboutChestHair")) {
			if (activeInventory.Equals ("Golden Fleece")) {
				MoveNellyToPosition (new Vector3 ( -16.93f, -5.63f, 21.99f), true);
				QueueBlockTouchEvent ();//Blockoi touchEventit
				QueueAnimationForProtagonist ("LeftDownward");
				QueueDisplayStringWithNumber (2650);
				QueueDisplayStringWithNumber (2651);
				QueueDisplayStringWithNumber (2652);
				// The wipe out and back in covers the change on the Tar object, which plays
				// ModifiedIdle in between.
				QueueClockWipeOut (1f);
				QueueWait (0.5f);
				QueueAnimationWithNameForObjectName ("ModifiedIdle", "Tar");
				QueueWait (0.5f);
				QueueClockWipeIn (1f);
				QueueWait (1f);
				theCalls.QueueRemoveFromInventory ("Golden Fleece");
				CollectToInventory ("Shirt");
				QueueSetFlag ("hasLargeShirt", true);
				// Setting tarWig here is what moves Interact away from the dialogue to the two
				// fixed strings.
				QueueSetFlag ("tarWig", true);
				QueueDisplayStringWithNumber (2653);
				QueueDisplayStringWithNumber (2654);
				QueueDisplayStringWithNumber (2655);
				QueueAnimationForProtagonist ("Downward");
				QueueWait (0.5f);
				QueueDisplayStringWithNumber (2656);
				QueueUnblockTouchEvent ();
			} else if (activeInventory.Equals ("Filthy Fleece")) {
				QueueDisplayStringWithNumber (2657);
			} else {
				QueueDisplayStringWithNumber (2658);
			}
		} else {
			QueueDisplayStringWithNumber (2658);
		}
	}
}
