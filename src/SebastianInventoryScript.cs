/*
 * Forwards examine, use and item-use events for this object to the TheSebastianScript component on
 * the shared theAppInfos object. If that component is absent, nothing happens.
 */
using UnityEngine; //Unity

public class SebastianInventoryScript : GeneralInventoryScript {
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		TheSebastianScript sebastian = ObjectInteractive.theAppInfos.GetComponent<TheSebastianScript>();
		if (sebastian != null) {
			sebastian.Examine(hit, posAName);
		}
	}
	
    public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName) {
        // On use, first calls the movement helper with a fixed scene position, then forwards the
        // event.
        MoveNellyToPosition(new Vector3(-5.03f, -3.74f, 21f));

		TheSebastianScript sebastian = ObjectInteractive.theAppInfos.GetComponent<TheSebastianScript>();
		if (sebastian != null) {
			sebastian.Interact(hit, posAName);
		}
    }

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		TheSebastianScript sebastian = ObjectInteractive.theAppInfos.GetComponent<TheSebastianScript>();
		if (sebastian != null) {
			sebastian.InteractInventory(hit, posAName, activeInventory);
		}
	}
}
