/*
 * Before talking, interacting turns what Nelly holds into flags. Holding the Hat sets hasHat.
 * Holding the Ribbon, or having RibbonInvisible set, sets hasRibbon. Those two together with
 * hasCorrectShirt set hasEverything. The first interact, tracked by talkedNethers, plays the greet
 * dialogue, and later ones play the root dialogue at 1. Any shirt, hat or ribbon item gets one
 * string, and every other item gets another.
 */
using UnityEngine;

public class RQNethersScript : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (2660);
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		// This method only sets these flags and never clears them, so an item that leaves the
		// inventory later keeps its flag true.
		if (ObjectIsInInventory ("Hat")) {
			SetFlag ("hasHat", true);
		}
		if (ObjectIsInInventory ("Ribbon")|| GetFlag("RibbonInvisible")) {
			SetFlag ("hasRibbon", true);
		}
		if (GetFlag ("hasCorrectShirt") && GetFlag ("hasHat") && GetFlag ("hasRibbon")) {
			SetFlag ("hasEverything", true);
		}
		MoveNellyToPosition (new Vector3(13.032f, -1.784252f, 21.99f), true);
		QueueAnimationForProtagonist ("RightDownward");
		if (!theAppInfos.Get ("talkedNethers")) {
			QueueAnimationForProtagonist ("SMAlt1");
			QueueWait (0.1f);
			QueueSetFlag ("talkedNethers", true);
			QueueDoDialogue ("dNethers_quay_greet");
		} else {
			QueueAnimationForProtagonist ("SMAlt1");
			QueueWait (0.1f);
			QueueDoDialogue ("dNethers_quay_root",1);
		}
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory){
		if (activeInventory.Equals ("Shirt") || activeInventory.Equals ("Hat") || activeInventory.Equals ("Ribbon")) {
			QueueDisplayStringWithNumber (2663);
		} else {
			QueueDisplayStringWithNumber (2670);
		}
	}
	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber (4645);
		QueueDisplayStringWithNumber (4646);
	}
}
