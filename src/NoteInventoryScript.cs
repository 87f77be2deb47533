/*
 * Examine and Interact both hide the inventory and show the Closeup Barrel Clue overlay, with
 * Interact also resetting the active inventory item first. Each call fetches FunctionCalls from
 * the PersistentTag object into ObjectInteractive.theCalls again, even when one is already stored.
 */
using UnityEngine;

public class NoteInventoryScript : GeneralInventoryScript 
{
	public override void Examine()
	{
		GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
		ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		if (ObjectInteractive.theCalls != null)
		{
			ObjectInteractive.theCalls.HideInventory();
		}

		NCGUI.LoadAndShowOverlayFromResources("Closeup Barrel Clue");
	}

	public override void Interact()
	{
		ResetActiveItemInInventory();
		
		GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
		ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		if (ObjectInteractive.theCalls != null)
		{
			ObjectInteractive.theCalls.HideInventory();
		}

		NCGUI.LoadAndShowOverlayFromResources("Closeup Barrel Clue");
	}
}
