/*
 * Examining this item stores FunctionCalls from the PersistentTag object, hides the inventory if
 * found, and shows FlickerbyFrameOpenedOverlay.
 */
using UnityEngine;

public class FrameOpenInventoryScript : GeneralInventoryScript 
{
	public override void Examine()
	{
		GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
		ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		if (ObjectInteractive.theCalls !=null)
		{
			ObjectInteractive.theCalls.HideInventory();
		}
		
		NCGUI.LoadAndShowOverlayFromResources("FlickerbyFrameOpenedOverlay");
	}
}
