/*
 * Hides the inventory and shows the blueprint close-up overlay, loaded by name from Resources.
 * Examining and using the item do the same, except that Interact first clears the active inventory
 * selection.
 */
using UnityEngine; //Unity
using System; //C#

public class PlansInventoryScript : GeneralInventoryScript {
    public override void Examine() {
        GameObject persistentTag = GameObject.FindGameObjectWithTag("PersistentTag");
        // theCalls is fetched again from the persistent object before use.
        ObjectInteractive.theCalls = persistentTag.GetComponent<FunctionCalls>();
        if (ObjectInteractive.theCalls) {
            ObjectInteractive.theCalls.HideInventory();
        }
        NCGUI.LoadAndShowOverlayFromResources("Closeup Blueprint", null);
    }

    public override void Interact() {
        ResetActiveItemInInventory();
        GameObject persistentTag = GameObject.FindGameObjectWithTag("PersistentTag");
        ObjectInteractive.theCalls = persistentTag.GetComponent<FunctionCalls>();
        if (ObjectInteractive.theCalls) {
            ObjectInteractive.theCalls.HideInventory();
        }
        NCGUI.LoadAndShowOverlayFromResources("Closeup Blueprint", null);
    }
}
