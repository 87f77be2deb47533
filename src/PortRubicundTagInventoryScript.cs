/*
 * Handles the untaped tag in the inventory. Examining it hides the inventory and the Clue
 * tutorial, then shows the same mailroom tag close-up as the taped version. Combining it with
 * Parcel Tape renames it to the taped tag, removes the tape, plays a sound and hides the Combine
 * tutorial, matching the tape's own handler.
 */
using UnityEngine; //Unity
using System; //C#

public class PortRubicundTagInventoryScript : GeneralInventoryScript {
    public override void Examine() {
        GameObject persistentTag = GameObject.FindGameObjectWithTag("PersistentTag");
        ObjectInteractive.theCalls = persistentTag.GetComponent<FunctionCalls>();
        if (ObjectInteractive.theCalls) {
            ObjectInteractive.theCalls.HideInventory();
			ObjectInteractive.theCalls.HideTutorial("Clue");
        }
        NCGUI.LoadAndShowOverlayFromResources("Closeup Mailroom Tag 2", null);
    }

	public override void InteractInventory (string activeInventory) {
		// Checked against the activeInventory argument; any other item goes to the base class.
		if (activeInventory.Equals("Parcel Tape")) {
			GameObject persistentTag = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = persistentTag.GetComponent<FunctionCalls>();
			if (ObjectInteractive.theCalls) {
				ObjectInteractive.theCalls.ChangeNameOfObjectInInventory("Port Rubicund Tag", "Port Rubicund Tag with Tape");
				ObjectInteractive.theCalls.QueueRemoveFromInventory("Parcel Tape");
				ObjectInteractive.theCalls.DoSound("tape_stick");
				ObjectInteractive.theCalls.HideTutorial("Combine");
			}
		}
		else {
			base.InteractInventory(activeInventory);
		}
	}
}
