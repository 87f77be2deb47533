/*
 * Handles Helga's wrestling puzzle. Talking starts her dialogue until helgaWrestling is set; after
 * that, talking runs the losing match. Using Grip while helgaWrestling is set runs the winning
 * match, which hands over the pastry and sets gotPastry. Both matches clear helgaWrestling at
 * their end, so another match needs the flag set again.
 */
using UnityEngine;

public class GVillageHelgaScript : ObjectInteractive {


	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (2963);
		
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		
		MoveNellyToPosition (new Vector3 (-8.28f, -5.01f, 21.5f), true);
		QueueAnimationForProtagonist("RightUpward");
		// Set directly, not through the queue, unlike the flag changes in the match sequences.
		SetFlag ("spokenToHelga", true);
		if (!GetFlag ("helgaWrestling")) {
			QueueDoDialogue ("dHelga_root");
		} else {
			// With the challenge active, talking without selecting Grip always leads to the losing
			// match.
			WrestleBad();
		}
	}
	
	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		QueueDisplayStringWithNumber (4703);
		QueueDisplayStringWithNumber (4704);
		QueueDisplayStringWithNumber (4705);
	}

	/// <summary>
	/// Touch is blocked twice, before the match and before the pickup, with one unblock at the end.
	/// The waits pace each line against the animations.
	/// </summary>
	public void WrestleGood(){
		QueueBlockTouchEvent ();
		MoveNellyToPosition (new Vector3 (-8.06f, -4.32f, 21.99f));
		QueueAnimationForProtagonist ("UpwardRight");
		QueueAnimationWithNameForObjectName ("ModifiedInteract", "Helga");
		QueueWait(0.25f);
		QueueAnimationForProtagonist ("SMAlt1");
		QueueWait(1.5f);
		QueueDisplayStringWithNumber (2971);
		QueueWait (0.5f);
		QueueDisplayStringWithNumber (2972);
		QueueWait (1.5f);
		QueueDisplayStringWithNumber (2973);
		QueueWait (0.5f);
		QueueDisplayStringWithNumber (2974);
		QueueWait (1.5f);
		QueueDisplayStringWithNumber (2975);
		QueueWait (0.5f);
		QueueDisplayStringWithNumber (2976);
		QueueWait(0.5f);
		QueueDisplayStringWithNumber (2977);
		QueueWait(0.5f);
		QueueAnimationWithNameForObjectName ("Alt2", "Helga");
		QueueWait (0.35f);
		QueueAnimationForProtagonist ("Alt2");
		QueueWait (2.0f);
		QueueDisplayStringWithNumber (2978);
		QueueDisplayStringWithNumber (2979);
		QueueDisplayStringWithNumber (2980);
		QueueWait (0.5f);
		MoveNellyToPosition (new Vector3 (-6.6f, -4.602881f, 22.0f), false);
		QueueAnimationForProtagonist ("UpwardRight");
		QueueWait (0.1f);
		QueueBlockTouchEvent ();
		QueueHalflongInteractAnimation();
		// The scene pastry is hidden alongside adding Pastry to the inventory and setting
		// gotPastry, which later makes Grip use reply 4218.
		QueueMakeInvisibleByName ("PastryObject");
		CollectToInventory ("Pastry");
		QueueSetFlag ("gotPastry", true);
		QueueWait (0.8f);
		QueueAnimationForProtagonist ("Upward");
		QueueWait (0.1f);
		QueueDisplayStringWithNumber (2981);
		QueueSetFlag ("helgaWrestling", false);
		QueueUnblockTouchEvent ();
	}

	public void WrestleBad(){
		QueueBlockTouchEvent ();
		MoveNellyToPosition (new Vector3 (-8.06f, -4.32f, 21.8f));
		QueueAnimationForProtagonist ("UpwardRight");
		QueueAnimationWithNameForObjectName ("ModifiedInteract", "Helga");
		QueueWait(0.25f);
		QueueAnimationForProtagonist ("SMAlt1");
		QueueWait(2.5f);
		QueueDisplayStringWithNumber (2964);
		QueueAnimationWithNameForObjectName ("Alt1", "Helga");
		QueueWait(0.2f);
		QueueAnimationForProtagonist ("Alt1");
		QueueWait (2.0f);
		QueueDisplayStringWithNumber (2965);
		QueueDisplayStringWithNumber (2966);
		QueueDisplayStringWithNumber (2967);
		QueueSetFlag ("helgaWrestling", false);
		QueueUnblockTouchEvent ();
	}
	
	/// <summary>
	/// gotPastry is checked first, so after a win Grip always gets 4218, whatever the other flags
	/// hold.
	/// </summary>
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		if (activeInventory.Equals ("Grip")) {
			if(GetFlag("gotPastry")){
				QueueDisplayStringWithNumber(4218);
			} else if (!GetFlag ("heardHelgaChallenge")) {
				QueueDisplayStringWithNumber (2968);
			} else if (!GetFlag ("helgaWrestling")) {
				QueueDisplayStringWithNumber (2969);
				QueueDisplayStringWithNumber (2970);
			} else if (GetFlag ("helgaWrestling")) {
				// The active item is cleared before the match is queued, so Grip is no longer
				// selected while the cutscene plays.
				ResetActiveItemInInventory();
				WrestleGood();
			}
		} else {
			QueueDisplayStringWithNumber (2982);
		}
	}
	

}
