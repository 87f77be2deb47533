/*
 * Examining the scroll sets boxExamined, hides the inventory and queues a fixed sequence: show the
 * scroll overlay, two strings, hide the overlay, duck the music, three more strings with waits,
 * then restore the music and unblock touch. Unlike the open packet, no flag gates it, so the full
 * sequence plays every time.
 */
using UnityEngine;

public class BiscuitsScrollInventoryScript : GeneralInventoryScript {
	public override void Examine() {
		ResetActiveItemInInventory();
			GameObject thePersistentScript5 = GameObject.FindGameObjectWithTag ("PersistentTag");
			theCalls = thePersistentScript5.GetComponent<FunctionCalls>();
			if(theCalls) {
				theCalls.SetFlag ("boxExamined", true);
				theCalls.HideInventory();
				theCalls.QueueBlockTouchEvent();
				// These helpers are invoked by method name, so renaming ShowPacket, HidePacket or
				// the fade methods silently drops these steps.
				QueueInvokeInThisObject("ShowPacket");
				theCalls.QueueDisplayStringWithNumber(2553);
				theCalls.QueueDisplayStringWithNumber(2552);
				QueueInvokeInThisObject("HidePacket");
					QueueInvokeInThisObject("FadeOutMusic");
					theCalls.QueueAnimationForProtagonist("Downward");
					QueueWait(0.4f);
					theCalls.QueueDisplayStringWithNumber(4846);
					theCalls.QueueDisplayStringWithNumber(4847);
					QueueWait(1.0f);
					QueueDisplayStringWithNumber(2554);
					QueueInvokeInThisObject("FadeInMusic");
				theCalls.QueueUnblockTouchEvent();
			}
	}
	
	public void ShowPacket() {
		NCGUI.LoadAndShowOverlayFromResources("ScrollOverlay", null);
	}
	
	public void HidePacket() {
		GameObject theGUI = GameObject.Find ("NCootalotGUI");
		if(!theGUI) {
			theGUI = GameObject.Find ("NCootalotGUI(Clone)");
		}
		if(theGUI) {
			NCGUI theSky = theGUI.GetComponent <NCGUI>();
			if(theSky) {
				theSky.TrashOverlay();
			}
		}
	}
	
	public void FadeOutMusic () {
		theCalls.DuckToSilence();
	}
	
	public void FadeInMusic () {
		theCalls.UndoDuckToSilence();
	}
}
