/*
 * Drives the first gull and owns the reveal cutscene that the second gull and the hook scripts
 * also call once the Sandwich is given with every clue flag set. FalseGullRevealed queues a long
 * sequence: it sets gotWill and GullBExposed, removes the Sandwich, plays animations on GullB and
 * GullA, moves GullB away through MoveGull, and ends by collecting Will.
 */
using UnityEngine;

public class GVillageGullScript : ObjectInteractive {


	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3025);
		
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
	
		MoveNellyToPosition (new Vector3 (14.15873f, -5.189002f, 21.9f), true);
		QueueAnimationForProtagonist("RightUpward");
		if (!GetFlag ("gotWill")) {
			QueueDoDialogue ("dGullA_root", 1);
		} else {
			QueueDisplayStringWithNumber (3026);
		}
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		if (activeInventory.Equals ("Sandwich")) {
			// Same three-step flag order as the other gull's handler, but here the final branch
			// runs the reveal on this object directly.
			if (!GetFlag ("cluefood")) {
				QueueDisplayStringWithNumber (3027);
			} else if (!GetFlag ("GullASolved") || !GetFlag ("GullBSolved")) {
				QueueDisplayStringWithNumber (3028);
				QueueDisplayStringWithNumber (3029);
			} else if (GetFlag ("cluefood") && GetFlag ("GullASolved") && GetFlag ("GullBSolved")) {
				FalseGullRevealed();
			}
		} else {
			QueueDisplayStringWithNumber (3030);
		}
	}

	/// <summary>
	/// Unlike the second gull, this reply ignores cluefood, so nothing plays unless
	/// investigatingGull is set.
	/// </summary>
	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		if (GetFlag ("investigatingGull")) {
			QueueDisplayStringWithNumber (4712);
			QueueDisplayStringWithNumber (4713);
		}
	}

	/// <summary>
	/// Called from three separate handlers, so any change here affects every entry point. Touch is
	/// blocked at the start and again before the give, with a single unblock at the very end.
	/// </summary>
	public void FalseGullRevealed(){
		QueueBlockTouchEvent ();
		MoveNellyToPosition (new Vector3 (14.37f, -4.61f, 21.99f));
		QueueAnimationForProtagonist("Upward");
		QueueSetFlag ("gotWill", true);
		QueueSetFlag("GullBExposed", true);
		theCalls.QueueRemoveFromInventory ("Sandwich");
		QueueDisplayStringWithNumber (2997);
		QueueDisplayStringWithNumber (2998);
		QueueDisplayStringWithNumber (2999);
		QueueDisplayStringWithNumber (3000);
		QueueDisplayStringWithNumber (3001);
		QueueDisplayStringWithNumber (3002);
		theCalls.QueueAnimationForProtagonist ("LeftUpward");
		theCalls.QueueAnimationForProtagonist ("Interact");
		theCalls.QueueWait (0.3f);
		theCalls.QueueAnimationWithNameForObjectName ("Interact", "GullB");
		theCalls.QueueWait (1.0f);
		QueueDisplayStringWithNumber (3003);
		QueueDisplayStringWithNumber (3004);
		QueueDisplayStringWithNumber (3005);
		QueueDisplayStringWithNumber (3006);
		QueueDisplayStringWithNumber (3007);
		QueueDisplayStringWithNumber (3008);
		QueueDisplayStringWithNumber (3009);
		QueueWait (1.0f);
		QueueAnimationWithNameForObjectName ("MAlt1", "GullB");
		QueueWait (1.0f);
		QueueDisplayStringWithNumber (3010);
		QueueDisplayStringWithNumber (3011);
		QueueDisplayStringWithNumber (3012);
		QueueDisplayStringWithNumber (3013);
		theCalls.QueueAnimationWithNameForObjectName ("ModifiedInteract", "GullB");
		// MoveGull is invoked from the queue at this point, so GullB's 2.5-second move starts
		// after its ModifiedInteract animation, not when this method is called.
		QueueInvokeInThisObject ("MoveGull");
		theCalls.QueueAnimationWithNameForObjectName("Alt3", "GullA");
		QueueAnimationForProtagonist("RightUpward");
		QueueWait (2.0f);
		QueueDisplayStringWithNumber (3014);
		QueueDisplayStringWithNumber (3015);
		QueueDisplayStringWithNumber (3016);
		QueueDisplayStringWithNumber (3017);
		QueueDisplayStringWithNumber (3018);
		QueueDisplayStringWithNumber (3019);
		QueueDisplayStringWithNumber (3020);
		QueueDisplayStringWithNumber (3021);
		QueueDisplayStringWithNumber (3022);
		QueueDisplayStringWithNumber (3023);
		QueueAnimationWithNameForObjectName ("Idle", "Hook");
		QueueWait (0.5f);
		QueueBlockTouchEvent ();
		// The Hook object's give animation toward Nelly is queued before Will is collected, so the
		// item appears after the handover plays.
		QueueGeneralGive ("Hook", "Nelly", "SecondModifiedInteract", "Interact", 1.15f, new Vector3 (14.86744f, -4.427454f, 21.99f), new Vector3 (14.15873f, -5.04956f, 21.99f), 0.69f, "RightUpward", "RightUpward");
		CollectToInventory ("Will");
		QueueWait (0.2f);
		QueueUnblockTouchEvent ();
	}

	/// <summary>
	/// Moves GullB to x 28 over 2.5 seconds; it must stay public so the queued invoke can reach it
	/// by name.
	/// </summary>
	public void MoveGull(){
		theCalls.MoveObjectToPosition ("GullB", new Vector3 (28.0f, -4.0f, 21.9f), 2.5f);
	}


}
