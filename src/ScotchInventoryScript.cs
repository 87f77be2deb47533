/*
 * Examining this item queues one string. Combining it with Tincture makes Hot Scotch; combining it
 * with Pills only queues three strings.
 */
using UnityEngine;

public class ScotchInventoryScript : GeneralInventoryScript {

	public override void Examine() {
		QueueDisplayStringWithNumber(2514);
	}

	public override void InteractInventory(string activeInventory) {
		// The branch is chosen from GetActiveInventory(), not from the activeInventory argument,
		// which is only passed on to the base class.
		if (GetActiveInventory().Equals("Tincture")) {
			ObjectInteractive.theCalls.QueueDisplayStringWithNumber(2503);
			ObjectInteractive.theCalls.QueueRemoveFromInventory("Tincture");
			ObjectInteractive.theCalls.ChangeNameOfObjectInInventory("Scotch", "Hot Scotch");
			ObjectInteractive.theCalls.DoSound("drink_pour");
		}
		else if (GetActiveInventory().Equals("Pills")) {
            ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4984);
            ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4985);
            ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4986);
		}
		else {
			base.InteractInventory(activeInventory);
		}
	}
}
