/*
 * Before beenInCabin is set, examining and interacting act the same way. The first time, they play
 * a short check animation inside a touch block and set ckeckedDoorRQ; after that they show only
 * string 3188. Once beenInCabin is set, examining shows a different string and interacting takes
 * Nelly through the door to level 3.
 */
using UnityEngine;

public class RQDoorScript : ObjectInteractive {
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
		if(!GetFlag("beenInCabin")){
			if(!GetFlag("ckeckedDoorRQ")){
				MoveNellyToPosition (new Vector3 (-2.5f, -0.03f, 21.99f), true);
				QueueBlockTouchEvent ();//Blockoi touchEventit
				QueueAnimationForProtagonist ("Upward");
				QueueWait (0.1f);
				QueueInteractAnimation ();
				QueueWait (0.1f);
				QueueAnimationForProtagonist ("Downward");
				QueueSetFlag ("ckeckedDoorRQ", true);
				QueueDisplayStringWithNumber (3188);
				QueueUnblockTouchEvent();
			}else{
				QueueDisplayStringWithNumber (3188);
			}
		}else {
			QueueDisplayStringWithNumber (4937);
		}
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		
		
		
		if (!GetFlag ("beenInCabin")) {
			if(!GetFlag("ckeckedDoorRQ")){
				MoveNellyToPosition (new Vector3 (-2.5f, -0.03f, 21.99f), true);
				QueueBlockTouchEvent ();//Blockoi touchEventit
				QueueAnimationForProtagonist ("Upward");
				QueueWait (0.1f);
				QueueInteractAnimation ();
				QueueWait (0.1f);
				QueueAnimationForProtagonist ("Downward");
				QueueSetFlag ("ckeckedDoorRQ", true);
				QueueDisplayStringWithNumber (3188);
				QueueUnblockTouchEvent();
			}else{
				QueueDisplayStringWithNumber (3188);
			}
		} else {
			// After the cabin visit, the door leads on: Nelly walks up, faces upward, and then
			// level 3 loads.
			MoveNellyToPosition (new Vector3 (-2.26f, -0.02f, 21.99f), true);
			QueueAnimationForProtagonist ("Upward");
			QueueLevelLoad (3);
		}
	}
}
