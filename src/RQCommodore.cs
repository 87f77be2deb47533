/*
 * Examining the commodore turns Nelly toward him and shows one string. Interacting walks her over
 * and picks a response from the talkedCommodore and shownKingsShilling flags. Using the Shilling
 * plays a scene that runs only once. That scene sets shownKingsShilling, which later interacts and
 * later Shilling uses both read. It then calls EnableControllerPoints, which opens the right-hand
 * controller points on the background.
 */
using UnityEngine;
using System;

public class RQCommodore : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber(2635);
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		MoveNellyToPosition (new Vector3 (3.56f, -3.616f, 21.99f), true);
		QueueMoveCamera(new Vector3(1.48f, -0.1f, 2f));
		QueueAnimationForProtagonist ("LeftDownward");
		QueueWait (0.5f);

		// talkedCommodore is set right away through theAppInfos, not queued, so only the first
		// interact reaches the greet dialogue. After that the root dialogue plays until the
		// Shilling has been shown, and from then on a fixed string.
		if(!theAppInfos.Get("talkedCommodore")){
			theAppInfos.Set("talkedCommodore", true);
			QueueDoDialogue ("dCommodore_greet");
		}else if(!GetFlag("shownKingsShilling")){
			QueueDoDialogue ("dCommodore_root");
		}else{
			QueueDisplayStringWithNumber (2636);
		}
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory){
		if (activeInventory.Equals ("Shilling")) {
			if (!GetFlag ("shownKingsShilling")) {
				MoveNellyToPosition (new Vector3 (3.56f, -3.616f, 21.99f), true);
				QueueBlockTouchEvent ();
				QueueMoveCamera(new Vector3(1.48f, -0.1f, 2f));
				QueueAnimationForProtagonist ("LeftDownward");
				QueueWait (0.5f);
				QueueAnimationForProtagonist ("LeftDownward");
				QueueDisplayStringWithNumber (2637);
				QueueDisplayStringWithNumber (2638);
				QueueAnimationForProtagonist ("LongInteract");
				QueueWait (0.8f);
				QueueAnimationForProtagonist ("LongInteractEnd");
				QueueWait (0.5f);
				QueueDisplayStringWithNumber (2639);
				QueueDisplayStringWithNumber (2640);
				QueueDisplayStringWithNumber (2641);
				QueueDisplayStringWithNumber (2642);
				QueueDisplayStringWithNumber (2643);
				QueueAnimationForProtagonist ("Downward");
				QueueWait (0.1f);
				QueueDisplayStringWithNumber (2644);
				QueueSetFlag ("shownKingsShilling", true);
				// Called by name once the scene's steps have run. EnableControllerPoints casts the
				// background to BackgroundRQ before enabling the points.
				QueueInvokeInThisObject ("EnableControllerPoints");
				ResetActiveItemInInventory ();
				QueueUnblockTouchEvent ();
			} else{
				QueueDisplayStringWithNumber(2645);
			}
		} else {
			QueueDisplayStringWithNumber(2646);
		}
	}
	public void EnableControllerPoints(){
		BackgroundRQ bg = (BackgroundRQ)theCalls.FindBackgroundClassInteractive ();
		if (bg) {
			bg.EnableControllerPointsRight ();
		}
	}
}
