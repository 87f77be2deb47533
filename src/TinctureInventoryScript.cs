/*
 * Examining queues one string. Combining with Scotch queues a string, removes the tincture,
 * renames Scotch to Hot Scotch and plays a pour sound, matching the Scotch item's handler.
 */
using UnityEngine;

public class TinctureInventoryScript : GeneralInventoryScript {

	public override void Examine() {
		QueueDisplayStringWithNumber(2515);
	}

	public override void InteractInventory(string activeInventory) {
		// The check reads GetActiveInventory(), while the argument only goes to the base class.
		if (GetActiveInventory().Equals("Scotch")) {
			QueueDisplayStringWithNumber(2503);
			ObjectInteractive.theCalls.QueueRemoveFromInventory("Tincture");
			ObjectInteractive.theCalls.ChangeNameOfObjectInInventory("Scotch", "Hot Scotch");
			ObjectInteractive.theCalls.DoSound("drink_pour");
		}
		else {
			base.InteractInventory(activeInventory);
		}
	}
}
