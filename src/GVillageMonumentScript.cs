/*
 * Handles the monument and its look-up camera. The lookingUp flag records whether the camera has
 * been raised. Both handlers reset it when the main camera's y is below 0.5, so a stale flag is
 * corrected before it is read. InteractInventory stores the item in the activeMonumentItem setting
 * for the helm script and then runs Examine, while Interact clears that setting.
 */
using UnityEngine;

public class GVillageMonumentScript : ObjectInteractive {


	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		// Set directly, not queued, so the checks below already see the corrected value.
		if (Camera.main.transform.position.y < 0.5f) {
			SetFlag("lookingUp", false);
		}
		if (GetFlag ("seenHelm") && !GetFlag ("gotHelm")) {
			MoveNellyToPosition (new Vector3(-1.440898f, -6.045746f, 21.8f), true);
			QueueBlockTouchEvent ();
			QueueAnimationForProtagonist ("RightUpward");
			// Repeated Examine calls toggle: the first raises the camera over 3 seconds, the next
			// returns it to Nelly over 2.
			if (!GetFlag ("lookingUp")) {
				QueueSetFlag ("lookingUp", true);
				QueueDisplayStringWithNumber (4227);
				QueueMoveCamera (new Vector3 (1.65f, 1.16f, 2.0f), 3.0f);
			} else if (GetFlag ("lookingUp")) {
				QueueSetFlag ("lookingUp", false);
				QueueMoveCameraToNelly (2.0f);
			}
			QueueUnblockTouchEvent ();
			
		} else {
			QueueDisplayStringWithNumber (4228);
		}
		
		
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		SetSettingsString ("activeMonumentItem", string.Empty);
		if (Camera.main.transform.position.y < 0.5f) {
			SetFlag("lookingUp", false);
		}
		if (GetFlag ("lookingUp")) {
			QueueSetFlag ("lookingUp", false);
			QueueMoveCameraToNelly (2.0f);
			QueueWait (2.0f);
		} else {
			MoveNellyToPosition (new Vector3(-1.440898f, -6.045746f, 21.8f), true);
			QueueAnimationForProtagonist("RightUpward");
			QueueDisplayStringWithNumber (4229);
			QueueDisplayStringWithNumber (4230);
			QueueDisplayStringWithNumber (4231);
			QueueDisplayStringWithNumber (4232);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber (4233);
		}
		
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		SetSettingsString ("activeMonumentItem", activeInventory);
		Examine (hit, posAName);
	}

}
