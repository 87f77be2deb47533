/*
 * Drives the second gull. Examining and talking queue a facing and a dialogue. Giving the Sandwich
 * checks three flags in order. Once cluefood, GullASolved and GullBSolved are all set, it calls
 * FalseGullRevealed on the GVillageGullScript of the GullA object, so the reveal cutscene is
 * defined in one place.
 */
using UnityEngine;

public class GVillageGullBScript : ObjectInteractive {


	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3031);
		
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		
		MoveNellyToPosition (new Vector3 (14.15873f, -5.189002f, 21.9f), true);
		QueueAnimationForProtagonist("LeftUpward");
		QueueDoDialogue ("dGullB_root", 1);
		
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		if (activeInventory.Equals ("Sandwich")) {
			// Checks run in order. Without cluefood only the first reply plays. With cluefood but
			// either gull unsolved, the two-line reply plays. The last branch is reached only when
			// all three flags are set.
			if (!GetFlag ("cluefood")) {
				QueueDisplayStringWithNumber (3032);
			} else if (!GetFlag ("GullASolved") || !GetFlag ("GullBSolved")) {
				QueueDisplayStringWithNumber (3033);
				QueueDisplayStringWithNumber (3034);
			} else if (GetFlag ("cluefood") && GetFlag ("GullASolved") && GetFlag ("GullBSolved")) {
				// If GullA or its script is not found, this branch queues nothing.
				GameObject gullACheck = theCalls.GameObjectFind("GullA");
				if(gullACheck!= null){
					GVillageGullScript gullScript = gullACheck.GetComponent<GVillageGullScript>();
					if(gullScript != null){
						gullScript.FalseGullRevealed();
					}
				}
			}
		} else {
			QueueDisplayStringWithNumber (3035);
		}
	}

	/// <summary>
	/// The two checks are independent, so with both flags set all four lines queue in order, 4712
	/// through 4715.
	/// </summary>
	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		if (GetFlag ("investigatingGull")) {
			QueueDisplayStringWithNumber (4712);
			QueueDisplayStringWithNumber (4713);
		}
		if(GetFlag("cluefood")){
			QueueDisplayStringWithNumber(4714);
			QueueDisplayStringWithNumber(4715);
		}
	}

}
