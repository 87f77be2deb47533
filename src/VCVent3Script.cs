using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Right vent, whose own flag is vent2filled.
/// </summary>
public class VCVent3Script : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {

		NellyLookingDirectionTowardsThisObject();
		if(GetFlag("vent2filled")) {
		QueueDisplayStringWithNumber(4355);
		} else {

			int ventsFilled = 0;
			if(GetFlag("vent0filled")) {
				ventsFilled += 1;
			}
			if(GetFlag("vent1filled")) {
				ventsFilled += 1;
			}
			if(GetFlag("vent3filled")) {
				ventsFilled += 1;
			}
			// The count covers vents 0, 1 and 3. A count of 3 matches neither branch, so only the
			// look-direction change happens.
			if(ventsFilled <= 1) {
				QueueDisplayStringWithNumber(4353);  // A vent tucked in here.  I'd rather throw in some boulders...
			} else if(ventsFilled == 2) {
				QueueDisplayStringWithNumber(4354);  // I couldn't reach it from here.
			}

		}

	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {

		if(GetFlag("minigameRunning") && GetFlag("rayGunning")) {
			
		} else {
			QueueDisplayStringWithNumber(4347);  // Can't reach it from here
		}

	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		return;
	}
	
}
