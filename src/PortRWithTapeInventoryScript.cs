/*
 * Examining the taped tag hides the inventory and the Clue tutorial, then shows the mailroom tag
 * close-up overlay.
 */
using UnityEngine;

public class PortRWithTapeInventoryScript : GeneralInventoryScript {

    public override void Examine() {
        GameObject persistentTag = GameObject.FindGameObjectWithTag("PersistentTag");
        ObjectInteractive.theCalls = persistentTag.GetComponent<FunctionCalls>();

        if (ObjectInteractive.theCalls) {
            ObjectInteractive.theCalls.HideInventory();
			ObjectInteractive.theCalls.HideTutorial("Clue");
        }
        NCGUI.LoadAndShowOverlayFromResources("Closeup Mailroom Tag 2", null);
    }
}
