/*
 * Picks the vent's examine line from vent0filled and a count of the other three filled vents;
 * interacting only shows a refusal outside the ray minigame, and inventory use does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class VCVent1Script : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {

		NellyLookingDirectionTowardsThisObject();
		if(GetFlag("vent0filled")) {
		QueueDisplayStringWithNumber(4346);
		} else {

		// The count runs 0 to 3, and any nonzero count gives the same line.
		int ventsFilled = 0;
		if(GetFlag("vent1filled")) {
			ventsFilled += 1;
		}
		if(GetFlag("vent2filled")) {
			ventsFilled += 1;
		}
		if(GetFlag("vent3filled")) {
			ventsFilled += 1;
		}


		if(ventsFilled == 0) {
			QueueDisplayStringWithNumber(4344);  // We should put some rocks in there.
		} else {
			QueueDisplayStringWithNumber(4345);  // Lots of rocks down here
		}

		}

	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {

		// With the ray minigame active, nothing is queued.
		if(GetFlag("minigameRunning") && GetFlag("rayGunning")) {
			// continue normally...
		} else {
			QueueDisplayStringWithNumber(4347);  // Can't reach it from here
		}

	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		return;
	}
	
}
