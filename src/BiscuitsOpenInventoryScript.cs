/*
 * Handles the opened biscuit packet: examining it shows the box overlay, sets boxExamined and
 * queues a spoken sequence on the shared FunctionCalls queue. The longer lines, with music ducked
 * before and restored after, play only while neither reciteScroll nor linesHeardBefore is set;
 * linesHeardBefore is then set through the queue so later examines take the short branch. The
 * helper methods are run by name through QueueInvokeInThisObject, so renaming them breaks those
 * steps. DoTear separately queues the tearing scene and adds Biscuits Scroll.
 */
using UnityEngine;

public class BiscuitsOpenInventoryScript : GeneralInventoryScript {
	public override void Examine() {
		ResetActiveItemInInventory();
			// The overlay is shown here at once and again by the queued ShowPacket step.
			NCGUI.LoadAndShowOverlayFromResources("BoxOverlay", null);
			GameObject thePersistentScript5 = GameObject.FindGameObjectWithTag ("PersistentTag");
			theCalls = thePersistentScript5.GetComponent<FunctionCalls>();
			if(theCalls) {
				theCalls.SetFlag ("boxExamined", true);
				theCalls.HideInventory();
				theCalls.QueueBlockTouchEvent();
				QueueInvokeInThisObject("ShowPacket");
				theCalls.QueueBlockTouchEvent();
				theCalls.QueueDisplayStringWithNumber(2553);
				theCalls.QueueDisplayStringWithNumber(2552);
				if(!GetFlag ("reciteScroll") && !GetFlag ("linesHeardBefore")) {
					QueueInvokeInThisObject("FadeOutMusic");
					theCalls.QueueSetFlag("linesHeardBefore", true);
					theCalls.QueueAnimationForProtagonist("Downward");
					theCalls.QueueWait(0.4f);
					theCalls.QueueDisplayStringWithNumber(4846);
					theCalls.QueueDisplayStringWithNumber(4847);
					theCalls.QueueWait(1f);
					theCalls.QueueDisplayStringWithNumber(2554);
					QueueInvokeInThisObject("FadeInMusic");
				} else {
					theCalls.QueueDisplayStringWithNumber(2554);
				}
				theCalls.QueueUnblockTouchEvent();
			}
	}

	public void ShowPacket() {
		NCGUI.LoadAndShowOverlayFromResources("BoxOverlay", null);
	}

	public void HidePacket() {
		GameObject theGUI = GameObject.Find ("NCootalotGUI");
		if(!theGUI) {
			// Falls back to the default name Unity gives an instantiated clone when the GUI object
			// was created at runtime.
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

	public void DoTear() {
		
		GameObject thePersistentScript15 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript15.GetComponent<FunctionCalls>();
		if (theCalls) {
			theCalls.BlockTouchEvents();
			theCalls.QueueAnimationForProtagonist ("Upward");
			theCalls.QueueWait(1.0f);
			theCalls.QueueDisplayStringWithNumber (5033);
			theCalls.QueueWait(0.05f);
			theCalls.QueueHalflongInteractAnimation();
			theCalls.QueueDoSoundEffect("rip");
			theCalls.CollectToInventory ("Biscuits Scroll");
			theCalls.QueueWait(1.0f);
			theCalls.QueueDisplayStringWithNumber (5034);
			theCalls.QueueWait(0.1f);
			theCalls.QueueAnimationForProtagonist ("Downward");
			theCalls.QueueUnblockTouchEvent();
		}
	}
}
