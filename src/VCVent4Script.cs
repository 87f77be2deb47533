/*
 * Takes the stalactite into this vent: it sets vent3filled, plays the drop animations, then queues
 * Anim, which counts filled vents, puts unfilled vents into Alt1, moves the bridge and at a count
 * of three schedules the background's minigame win.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class VCVent4Script : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {

		NellyLookingDirectionTowardsThisObject();
		if(GetFlag("vent3filled")) {
		QueueDisplayStringWithNumber(4358);
		} else {

			int ventsFilled = 0;
			if(GetFlag("vent0filled")) {
				ventsFilled += 1;
			}
			if(GetFlag("vent2filled")) {
				ventsFilled += 1;
			}
			if(GetFlag("vent1filled")) {
				ventsFilled += 1;
			}
			if(ventsFilled <= 1) {
				QueueDisplayStringWithNumber(4356);  // A fifth vent?
			} else if(ventsFilled == 2) {
				QueueDisplayStringWithNumber(4357);  // I couldn't reach it from here.
			}

		}

	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {

		if(GetFlag("minigameRunning") && GetFlag("rayGunning")) {
			
		} else {
			QueueDisplayStringWithNumber(4347);  // Can't reach it from here
		}

	}

	/// <summary>
	/// The light's ray is shut off for any item, before the item is checked.
	/// </summary>
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		
		GameObject theLight = theCalls.GameObjectFind("Light");
		if(theLight) {
			VCLightScript theScript = theLight.GetComponent<VCLightScript>();
			if(theScript) {
				theScript.DeactivateRay();
			}
		}

		if(activeInventory.Equals("Stalactite")) {

		QueueBlockTouchEvent();
		QueueSetFlag("vent3filled", true);
		
		QueueAnimationForProtagonist("TMAlt3");  // to put the stalac into the funnel

		QueueWait(0.5f);
		QueueAnimationForProtagonist("SMAlt1");
		RemoveFromInventory("Stalactite");
		

		QueueWait(1.0f);
		
		// Anim reads the vent flags when it runs, so the queued vent3filled set above it must come
		// first.
		QueueInvokeInThisObject("Anim");

		QueueUnblockTouchEvent();

		} else {

			Interact(hit, posAName);

		}

	}

	public void Anim() {

		// Starts at 1 for vent3, which this object has just filled; e.g. with vent1 and vent2
		// filled but not vent0, VentLeft gets Alt1, the count reaches 3 and the win is scheduled.
		int ventsFilled = 1;
		if(!GetFlag("vent1filled")) {
			theCalls.ChangeAnimationOfObject("Alt1", "VentMiddle", false);
		} else {
			ventsFilled += 1;
		}
		if(!GetFlag("vent2filled")) {
			theCalls.ChangeAnimationOfObject("Alt1", "VentRight1", false);
		} else {
			ventsFilled += 1;
		}
		if(!GetFlag("vent0filled")) {
			theCalls.ChangeAnimationOfObject("Alt1", "VentLeft", false);
		} else {
			ventsFilled += 1;
		}

		if(ventsFilled == 1) {
			theCalls.ChangeAnimationOfObject("ModifiedInteract", "Bridge", false);
			ActivateMeltingSounds();
		} else if(ventsFilled == 2) {
			theCalls.ChangeAnimationOfObject("SecondModifiedInteract", "Bridge", false);
		} else if(ventsFilled == 3) {
			// MonoBehaviour.Invoke calls InvokeMinigame by name after 1.5 seconds, so renaming
			// that private method breaks this without a compile error.
			base.Invoke("InvokeMinigame", 1.5f);
		}
	}

	private void InvokeMinigame() {

		GameObject bg = FindBackgroundObject();
		if(bg) {
			VolcanoCraterBG bgScr = bg.GetComponent<VolcanoCraterBG>();
			if(bgScr) {

				bgScr.WinMinigame();

			}
		}

	}
	
}
