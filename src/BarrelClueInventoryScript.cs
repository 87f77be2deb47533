/*
 * Both the examine and interact actions on the barrel clue hide the inventory and open the Closeup
 * Barrel Clue overlay from Resources; interact also clears the active inventory item first.
 */
using UnityEngine;

public class BarrelClueInventoryScript : GeneralInventoryScript {
	public override void Examine() {
		GameObject thePersistentScript2 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript2.GetComponent<FunctionCalls>();
		if (theCalls) 
			theCalls.HideInventory();
		
		NCGUI.LoadAndShowOverlayFromResources("Closeup Barrel Clue", null);
	}
	public override void Interact () {
		GameObject thePersistentScript2 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript2.GetComponent<FunctionCalls>();
		if (theCalls) 
			theCalls.HideInventory();

		ResetActiveItemInInventory();			
		NCGUI.LoadAndShowOverlayFromResources("Closeup Barrel Clue", null);
	}
}
