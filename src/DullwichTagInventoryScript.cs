/*
 * Examining hides the inventory and the Clue tutorial, then opens the Closeup Mailroom Tag 1
 * overlay from Resources.
 */
using UnityEngine;

public class DullwichTagInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		GameObject thePersistentScript2 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript2.GetComponent<FunctionCalls>();
		if (theCalls) {
			theCalls.HideInventory();
			theCalls.HideTutorial("Clue");
		}
		NCGUI.LoadAndShowOverlayFromResources ("Closeup Mailroom Tag 1", null);
	}
}
