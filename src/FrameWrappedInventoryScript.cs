/*
 * Examine and Interact both hide the inventory and show the FlickerbyFrameWrappedOverlay overlay.
 * They reuse ObjectInteractive.theCalls when it is already set, and search for the PersistentTag
 * object only when it is null.
 */
using UnityEngine;

public class FrameWrappedInventoryScript : GeneralInventoryScript 
{
	public override void Examine()
	{
		if(ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}
		if(ObjectInteractive.theCalls != null)
		{
			ObjectInteractive.theCalls.HideInventory();
		}
		
		NCGUI.LoadAndShowOverlayFromResources("FlickerbyFrameWrappedOverlay");
	}
	
	public override void Interact()
	{
		// Only Interact resets the active inventory item before opening the overlay; Examine
		// leaves it as it is.
		ResetActiveItemInInventory();

		if(ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}
		if(ObjectInteractive.theCalls != null)
		{
			ObjectInteractive.theCalls.HideInventory();
		}
		
		NCGUI.LoadAndShowOverlayFromResources("FlickerbyFrameWrappedOverlay");
	}
}
