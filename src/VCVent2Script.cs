using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Middle vent, whose own flag is vent1filled.
/// </summary>
public class VCVent2Script : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {

		NellyLookingDirectionTowardsThisObject();
		// This opening line always plays, before either the filled line or the count hint.
		QueueDisplayStringWithNumber(5070);  // That's a nice vent... ooh, it's wider than the others, isn't it
		if(GetFlag("vent1filled")) {
			QueueDisplayStringWithNumber(4346);  // We've already got a rock in there.
		} else {

		int ventsFilled = 0;
		if(GetFlag("vent0filled")) {
			ventsFilled += 1;
		}
		if(GetFlag("vent2filled")) {
			ventsFilled += 1;
		}
		if(GetFlag("vent3filled")) {
			ventsFilled += 1;
		}

		// The count covers only the other three vents, so it is 0 to 3 and every value gets a
		// line.
		if(ventsFilled == 0) {
			QueueDisplayStringWithNumber(4348);  // Not sure how we'd get anything down there.
		} else if(ventsFilled == 1 || ventsFilled == 2) {
			QueueDisplayStringWithNumber(4349);  // We can't reach it from here   
			// When two are filled, an extra line follows the 4349 line.
			if(ventsFilled == 2) {
			QueueDisplayStringWithNumber(5072);  // Sadly, not easily.
			}	
		} else if(ventsFilled == 3) {
			QueueDisplayStringWithNumber(4350);  // I'd love to put a rock down there, but I don't think it's possible.
		}

		}

	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {

		if(GetFlag("minigameRunning") && GetFlag("rayGunning")) {
			// continue normally...
		} else {
			QueueDisplayStringWithNumber(4351);  // Can't reach it from here
			QueueDisplayStringWithNumber(4352);  // Nothing happened
		}

	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		return;
	}
	
}
