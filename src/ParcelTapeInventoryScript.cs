/*
 * Handles the parcel tape in the inventory. Examining it queues two numbered strings. Using it on
 * the Port Rubicund Tag renames the tag to its taped form, removes the tape, plays a sound and
 * hides the Combine tutorial.
 */
using UnityEngine;

public class ParcelTapeInventoryScript : GeneralInventoryScript {

	public override void Examine() {
		GameObject persistentTag = GameObject.FindGameObjectWithTag("PersistentTag");
		ObjectInteractive.theCalls = persistentTag.GetComponent<FunctionCalls>();

		if (ObjectInteractive.theCalls) {
            ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4805);
            ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4806);
        }
	}

	public override void InteractInventory(string activeInventory) {
        if (activeInventory.Equals("Port Rubicund Tag")) {
            ObjectInteractive.theCalls.ChangeNameOfObjectInInventory("Port Rubicund Tag", "Port Rubicund Tag with Tape");
			ObjectInteractive.theCalls.QueueRemoveFromInventory("Parcel Tape");
            ObjectInteractive.theCalls.DoSound("tape_stick");
			ObjectInteractive.theCalls.HideTutorial("Combine");
        } else {
			// Any other active item is handled by the base class.
			base.InteractInventory(activeInventory);
		}
	}
}
