/*
 * Examine and Interact both update the flickerbyShowHS flag, hide the inventory through the shared
 * ObjectInteractive.theCalls and show the FlickerbyFrameOverlay overlay. Interact also resets the
 * active inventory item first. The private SetFlag always stores a fresh FunctionCalls lookup from
 * the PersistentTag object in theCalls before either entry point checks it.
 */
using UnityEngine;

public class FrameInventoryScript : GeneralInventoryScript 
{
	public override void Examine()
	{
		SetFlag();

		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}
		if (ObjectInteractive.theCalls != null)
		{
			ObjectInteractive.theCalls.HideInventory();
		}
		
		NCGUI.LoadAndShowOverlayFromResources("FlickerbyFrameOverlay");
	}




	public override void Interact()
	{
		SetFlag();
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
		
		NCGUI.LoadAndShowOverlayFromResources("FlickerbyFrameOverlay");
	}


	// This sets up the flag
	private void SetFlag()
	{
		GameObject theOneK = GameObject.FindGameObjectWithTag ("PersistentTag");
		ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		
		if (ObjectInteractive.theCalls)  
		{
			// flickerbyShowHS is the inverse of learFlickerby: false once learFlickerby is set,
			// true while it is not.
			if (ObjectInteractive.theCalls.GetFlag("learFlickerby"))
				ObjectInteractive.theCalls.SetFlag("flickerbyShowHS", false);
			else
				ObjectInteractive.theCalls.SetFlag("flickerbyShowHS", true);
		}
	}

}
