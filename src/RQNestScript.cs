/*
 * Runs the crow's-nest puzzle through flags. Placing the Plank while lookingForNest is set sets
 * plankOnMast, shows PlankLadder and opens the WalkwayCrowsNest group. After that, using the
 * Gannet plays PutGannetInBasket, which swaps the Gannet for the Hat, sets gannetInNest and clears
 * lookingForNest. talkedAboutNest records that string 3171 has been shown, so the plank scene does
 * not repeat it.
 */
using UnityEngine;

public class RQNestScript : ObjectInteractive {
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3170);
		if (GetFlag ("lookingForNest")) {
			QueueSetFlag ("talkedAboutNest", true);
			QueueDisplayStringWithNumber (3171);
		}
	}
	/// <summary>
	/// The three checks do not exclude each other. Without plankOnMast, 3172 shows; with
	/// lookingForNest, 3171 follows. The base Interact runs only when the plank is placed and the
	/// search is over. For example, with no plank and lookingForNest set, both strings show and the
	/// base is not called.
	/// </summary>
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		if(!GetFlag("plankOnMast")){
			QueueDisplayStringWithNumber (3172);
		}
		if (GetFlag ("lookingForNest")) {
			QueueSetFlag ("talkedAboutNest", true);
			QueueDisplayStringWithNumber (3171);
		}
		if(GetFlag("plankOnMast") && !GetFlag("lookingForNest")){
			base.Interact(hit, posAName);
		}
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory){
		if (activeInventory.Equals ("Plank")) {
			if (GetFlag ("lookingForNest")) {
				MoveNellyToPosition (new Vector3 (-5.42f, 2.08f, 21.99f), true);
				QueueBlockTouchEvent ();
				QueueAnimationForProtagonist ("Right");
				theCalls.QueueRemoveFromInventory ("Plank");
				QueueSetFlag ("plankOnMast", true);
				QAnimForProtagonist ("Upward");
				QWait (0.1f);
				QueueHalflongInteractAnimation ();
				QMakeVisibleByName ("PlankLadder");
				QAnimForObjectName ("Interact", "PlankLadder");
				// This step is skipped if examining or interacting has already shown the nest
				// string.
				if (!GetFlag ("talkedAboutNest")) {
					QueueSetFlag ("talkedAboutNest", true);
					QueueWait (1.5f);
					QueueAnimationForProtagonist ("Downward");
					QueueWait (0.2f);
					QueueDisplayStringWithNumber (3171);
				}
				ActivateWalkwayGroup ("WalkwayCrowsNest");
				QueueUnblockTouchEvent ();
			}else{
				QueueDisplayStringWithNumber (3173);
			}
		} else if (activeInventory.Equals ("Gannet") && GetFlag("plankOnMast")) {
				// The Gannet counts only once the plank is on the mast. The basket scene runs from
				// PutGannetInBasket after Nelly reaches the spot.
				QueueBlockTouchEvent ();
				MoveNellyToPosition (new Vector3 (-5.42f, 2.08f, 21.99f), true);
				QueueBlockTouchEvent ();
				QueueAnimationForProtagonist ("Right");
				QueueInvokeInThisObject ("PutGannetInBasket");
		}else if(activeInventory.Equals("Gannet")) {
			QueueDisplayStringWithNumber (3193);
		}
	}
	/// <summary>
	/// Called by name after Nelly is in place. Her shadow is hidden while she stands at the basket
	/// spot. The Gannet is shown there, then Nelly comes back, the shadow returns, and the Hat
	/// replaces the Gannet in the inventory.
	/// </summary>
	private void PutGannetInBasket(){
		QueueMakeInvisibleByName ("NellysShadow");
		MoveNellyToPosition (new Vector3 (-4.933383f, 3.773355f, 22f));
		QueueHalflongInteractAnimation ();
		QueueInvokeInFunctionCalls ("SortGannetToThree");
		QueueAnimationWithNameForObjectName ("Alt2", "Gannet");
		QueueChangeActiveSide ("Gannet", "Left");
		QueueWait (0.1f);
		QueueMakeVisibleByName ("Gannet");
		QueueWait (0.7f);
		MoveNellyToPosition (new Vector3 (-5.42f, 2.08f, 21.99f));
		QueueMakeVisibleByName ("NellysShadow");
		QueueAnimationForProtagonist ("RightDownward");
		QueueWait (0.2f);
		QueueAnimationForProtagonist ("SMAlt1");
		QueueWait (0.2f);
		QueueDisplayStringWithNumber (3175);
		QueueWait (0.5f);
		QueueDisplayStringWithNumber (3176);
		QueueDisplayStringWithNumber (3177);
		QueueDisplayStringWithNumber (3178);
		QueueDisplayStringWithNumber (3179);
		QueueWait (0.5f);
		theCalls.CollectToInventory ("Hat");
		theCalls.QueueRemoveFromInventory ("Gannet");
		QueueSetFlag ("gannetInNest", true);
		QueueSetFlag ("lookingForNest", false);
		QueueWait (0.5f);
		QueueDisplayStringWithNumber (3180);
		QueueDisplayStringWithNumber (3181);
		QueueAnimationWithNameForObjectName ("ModifiedTalk", "Gannet");
		QueueWait (0.5f);
		QueueAnimationForProtagonist ("SMAlt3");
		QueueAnimationWithNameForObjectName ("SecondModifiedInteract", "Gannet");
		QueueWait (2f);
		QueueMakeInvisibleByName ("Gannet");
		QueueUnblockTouchEvent ();
	}
}
