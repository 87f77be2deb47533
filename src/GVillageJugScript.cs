/*
 * Runs the jug puzzle. Examine and Interact vary on jugEmpty. Using the Scupper once knowsStill is
 * set, and before knowForestPath, queues a drilling cutscene that sets jugEmpty and
 * justDrilledHole. Through queued invokes it also updates the GloomholmVillageBG script on the
 * background object: SetEmpty marks that script's jug empty with a 3.5 drink timer, and CallEric
 * starts its DoEricDepressed.
 */
using UnityEngine;

public class GVillageJugScript : ObjectInteractive {


	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject ();
		if (!GetFlag ("jugEmpty")) {
			QueueDisplayStringWithNumber (4208);
			QueueDisplayStringWithNumber (4209);
			QueueDisplayStringWithNumber (4210);
		} else {
			QueueDisplayStringWithNumber (4211);
		}
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		if (!GetFlag ("jugEmpty")) {
			MoveNellyToPosition (new Vector3 (-14.42f, -5.81f, 21.5f), true);
			QueueAnimationForProtagonist("LeftDownward");
			QueueDisplayStringWithNumber (4212);
		} else {
			QueueDisplayStringWithNumber (4213);
		}
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		if (activeInventory.Equals ("Scupper")) {
			if (!GetFlag ("knowsStill")) {
				
				QueueDisplayStringWithNumber (4214);
				
			} else if (GetFlag ("knowsStill") && !GetFlag ("knowForestPath")) {
				MoveNellyToPosition (new Vector3 (-20.40f, -6.77f, 21.9f), true);
				QueueBlockTouchEvent();
				// Both this flag and the background script's own jugEmpty field are updated, the
				// second through the queued SetEmpty.
				QueueSetFlag("jugEmpty", true);
				QueueInvokeInThisObject("SetEmpty");
				QueueAnimationForProtagonist("RightDownward");
				QueueHalflongCrouchAnimation();
				QueueDoSoundEffect("corkscrew", "Eric");
				QueueWait (1.0f);
				QueueMakeInvisibleByName("JugDrip");
				QueueMakeVisibleByName("JugScupper");
				QueueAnimationWithNameForObjectName("Interact", "JugScupper");
				
				// The selection is cleared, but the Scupper is not removed from the inventory
				// here.
				ResetActiveItemInInventory();
				QueueSetFlag("justDrilledHole", true);
				QueueInvokeInThisObject("CallEric");
			} else if (GetFlag ("knowsStill") && GetFlag ("knowForestPath")) {
				QueueDisplayStringWithNumber(4218);
			}
		} else if (activeInventory.Equals ("Flask")) {
			QueueDisplayStringWithNumber(4219);
			QueueDisplayStringWithNumber (4220);
		} else {
			QueueDisplayStringWithNumber (4221);
		}
	}

	/// <summary>
	/// Does nothing if the background object or its GloomholmVillageBG component is missing;
	/// SetEmpty behaves the same way.
	/// </summary>
	public void CallEric(){
		GameObject bgCheck = theCalls.FindBackgroundObject();
		if(bgCheck){
			GloomholmVillageBG bgScript = bgCheck.GetComponent<GloomholmVillageBG>();
			if(bgScript){
				bgScript.DoEricDepressed();
			}
		}
	}
	
	public void SetEmpty(){
		GameObject bgCheck = theCalls.FindBackgroundObject();
		if(bgCheck){
			GloomholmVillageBG bgScript = bgCheck.GetComponent<GloomholmVillageBG>();
			if(bgScript){
				bgScript.jugEmpty = true;
				bgScript.drinkTimer = 3.5f;
			}
		}
	}



}
