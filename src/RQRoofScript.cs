/*
 * Before the cabin visit, using the Plank lays the PlankBridge, sets plankOnRoof and opens
 * WalkwayRoof. After that, interacting runs FallInCabin, which drops Nelly through and loads level
 * 3. Once beenInCabin is set, interacting and Plank use each show a fixed string instead.
 * Examining adds a second string only before the visit.
 */
using UnityEngine;
		
		public class RQRoofScript : ObjectInteractive {
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3190);
			if (!GetFlag ("beenInCabin")) {
				QueueDisplayStringWithNumber (3191);
			}
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("beenInCabin")){
			QueueDisplayStringWithNumber (3192);
		}
			else if(!GetFlag ("plankOnRoof")){
				QueueDisplayStringWithNumber (3194);
			}else{
				QueueBlockTouchEvent ();
				QueueDisplayStringWithNumber (3195);
				MoveNellyToPosition (new Vector3 (-5.42f, 2.08f, 21.99f), true);
				QueueBlockTouchEvent ();
				QueueAnimationForProtagonist ("Right");
				QueueInvokeInThisObject ("FallInCabin");
			}
	}
	/// <summary>
	/// Called by name once Nelly reaches the roof edge. It places her exactly, shows rq_wb_roof,
	/// plays the fall_cabin sound and then loads level 3.
	/// </summary>
	public void FallInCabin(){
		MoveNellyToExactPosition (new Vector3(-2.33f, 3.088f, 21.99f));
		QueueBlockTouchEvent ();
		QueueAnimationForProtagonist ("Downward");
		QueueDisplayStringWithNumber (3230);
		QueueDisplayStringWithNumber (3231);
		QueueMakeVisibleByName ("rq_wb_roof");
		QueueAnimationForProtagonist ("SMAlt2");
		QueueDisplayStringWithNumber (3232);
		QueueWait (.1f);
		QueueDoSoundEffect ("fall_cabin");
		QueueWait (.5f);
		QueueLevelLoad (3);
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory){
		// If the Plank is used before the visit while plankOnRoof is already set, nothing is
		// queued. After the visit, the Plank gets 3198 and any other item gets 3199.
		if (activeInventory.Equals ("Plank") && !GetFlag ("beenInCabin")) {
				if (!GetFlag ("plankOnRoof")) {
					MoveNellyToPosition (new Vector3 (-5.42f, 2.08f, 21.99f), true);
					QueueBlockTouchEvent ();
					QueueAnimationForProtagonist ("Right");
					QueueWait (0.2f);
					QueueDisplayStringWithNumber (3196);
					QueueHalflongCrouchAnimation ();
					QMakeVisibleByName ("PlankBridge");
					QAnimForObjectName ("Interact", "PlankBridge");
					QueueSetFlag ("plankOnRoof", true);
					theCalls.ResetActiveItemInInventory ();
					theCalls.QueueRemoveFromInventory ("Plank");
					ActivateWalkwayGroup ("WalkwayRoof");
					QueueWait (1f);
					QueueUnblockTouchEvent ();
				} 
		}else if (activeInventory.Equals ("Plank")) {
			QueueDisplayStringWithNumber (3198);
		} else {
			QueueDisplayStringWithNumber (3199);
		}
	}
}
