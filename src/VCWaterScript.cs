/*
 * Gives the water's examine and interact lines, staying silent on interact and showing a different
 * examine line while the ray minigame runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class VCWaterScript : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		
		// Returns before NellyLookingDirectionTowardsThisObject, so the turn is skipped during the
		// minigame.
		if(GetFlag("minigameRunning") && GetFlag("rayGunning")) {
			// Shiney!
			QueueDisplayStringWithNumber(5073);
			return;
		}

		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4373);  // Water is down there, but not boiling yet.

	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		
		if(GetFlag("minigameRunning") && GetFlag("rayGunning")) {
			return;
		}

		// Can't reach it from here.
		QueueDisplayStringWithNumber(4374);

	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		return;
	}
	
}
