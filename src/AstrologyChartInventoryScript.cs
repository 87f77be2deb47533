/*
 * Opens a close-up overlay of the chart from the inventory and provides examine handlers that
 * queue numbered display strings. Examine and Interact both find the object tagged PersistentTag,
 * hide the inventory through its FunctionCalls component and load the overlay from Resources.
 * Interact also clears the active inventory item first. The AC methods reuse the FunctionCalls
 * reference stored in the inherited theCalls field.
 */
using UnityEngine;

public class AstrologyChartInventoryScript : GeneralInventoryScript {

	override public void Examine(){
		GameObject persist = GameObject.FindGameObjectWithTag ("PersistentTag");
		#pragma warning disable 0219
		//is assigned further on, but not used, leads to warning when compiling. Exclude such warnings.
		theCalls = persist.GetComponent<FunctionCalls> ();
		if(theCalls){
			theCalls.HideInventory();
		}
		theAppInfos = persist.GetComponent<PersistentScript> ();
		NCGUI.LoadAndShowOverlayFromResources("Closeup Astrological Chart2", null);
	}

	override public void Interact(){
		ResetActiveItemInInventory();
		GameObject persist = GameObject.FindGameObjectWithTag ("PersistentTag");
	#pragma warning disable 0219
		//is assigned, but not used. Exclude this warning.
		theCalls = persist.GetComponent<FunctionCalls> ();
		if(theCalls){
			theCalls.HideInventory();
		}
		theAppInfos = persist.GetComponent<PersistentScript> ();
		NCGUI.LoadAndShowOverlayFromResources("Closeup Astrological Chart2", null);
	}

	public void ACBackgroundExamine(){
		// theCalls is still null when neither Examine nor Interact has run on this instance, so
		// the lookup is repeated here.
		if (theCalls == null) {
			GameObject persist = GameObject.FindGameObjectWithTag ("PersistentTag");
			theCalls = persist.GetComponent<FunctionCalls> ();
		}
		// The three strings are queued in this order.
		theCalls.QueueDisplayStringWithNumber (2595);
		theCalls.QueueDisplayStringWithNumber (4828);
		theCalls.QueueDisplayStringWithNumber (4829);
	}

	public void ACDialExamine(){
		if (theCalls == null) {
			GameObject persist = GameObject.FindGameObjectWithTag ("PersistentTag");
			theCalls = persist.GetComponent<FunctionCalls> ();
		}
		theCalls.QueueDisplayStringWithNumber (4830);
	}

	public void ACScentExamine(){
		if (theCalls == null) {
			GameObject persist = GameObject.FindGameObjectWithTag ("PersistentTag");
			theCalls = persist.GetComponent<FunctionCalls> ();
		}
		theCalls.QueueDisplayStringWithNumber (4831);
	}

	public void ACEffectExamine(){
		if (theCalls == null) {
			GameObject persist = GameObject.FindGameObjectWithTag ("PersistentTag");
			theCalls = persist.GetComponent<FunctionCalls> ();
		}
		theCalls.QueueDisplayStringWithNumber (4832);
	}

}
