/*
 * Shows the broken ceiling's lines outside the ray minigame: examining plays four lines with a
 * downward protagonist animation after the second, interacting plays two, and inventory use does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class VCWreckScript : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {

		// During the ray minigame examine shows only one line and skips turning toward the object;
		// interact returns with nothing queued.
		if(GetFlag("minigameRunning") && GetFlag("rayGunning")) {
			// Shiney!
			QueueDisplayStringWithNumber(5073);
			return;
		}

		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4359);  // Broken ceiling with enormous stalactites above
		QueueDisplayStringWithNumber(4360);
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(4361);
		QueueDisplayStringWithNumber(4362);

	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {

		if(GetFlag("minigameRunning") && GetFlag("rayGunning")) {
			// continue normally...
			return;
		}

		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4363);  // I'd rather no one touch that
		QueueDisplayStringWithNumber(4364);  // Sigh.

	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		return;
	}
	
}
