/*
 * Examine hides the inventory and shows the Closeup Label Dubious Green overlay. Using any held
 * item on this label queues string 3758, whatever the item.
 */
using UnityEngine;

public class Label6Script : GeneralInventoryScript 
{
	public override void Examine()
	{
		GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
		ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		if (ObjectInteractive.theCalls != null)
		{
			ObjectInteractive.theCalls.HideInventory();
		}
		NCGUI.LoadAndShowOverlayFromResources("Closeup Label Dubious Green");
	}
	public override void InteractInventory(string activeInventory)
	{
		QueueDisplayStringWithNumber(3758);
	}
}
