/*
 * Plays the biscuit-eating scene the first time the item is examined or used, and a short fallback
 * afterwards. The first pass queues animations, sounds, waits and numbered strings on the shared
 * queue, sets BiscuitsEaten through that queue, and swaps the Biscuits item for Biscuits Open.
 * Interact differs from Examine only in first clearing the active item and hiding the inventory.
 */
using UnityEngine;

public class BiscuitsInventoryScript : GeneralInventoryScript {
	public override void Examine() {
		if (!GetFlag ("BiscuitsEaten")) {
			// Each bite waits the clip length minus 0.1 s, so the idle animation is queued just
			// before the clip ends; a 1.0 s EatABiscuit clip gives a 0.9 s wait.
			float IShakeAnimationTime = theCalls.GetDurationOfAnimation ("EatABiscuit") - 0.1f;
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist ("Downward");
			QueueWait (0.05f);
			QueueAnimationForProtagonist("DisplayItem");
			QueueDisplayStringWithNumber (2547);
			QueueAnimationForProtagonist ("Interact");
			QueueDoSoundEffect ("biscuit_eat");
			QueueWait (IShakeAnimationTime);
			QueueIdleAnimation ();
			// Touch blocking is queued again after each idle step, and the only release is the
			// final unblock, keeping input locked across the whole sequence.
			QueueBlockTouchEvent ();
			QueueWait (1.2f);
			QueueDisplayStringWithNumber (2548);
			QueueAnimationForProtagonist ("Interact");
			QueueDoSoundEffect ("biscuit_eat");
			QueueWait (IShakeAnimationTime);
			QueueIdleAnimation ();
			QueueBlockTouchEvent ();
			QueueWait (1.8f);
			QueueDisplayStringWithNumber (2549);
			QueueAnimationForProtagonist ("ModifiedInteract");
			QueueDoSoundEffect ("biscuit_eat_all");
			QueueWait (theCalls.GetDurationOfAnimation ("EatAllBiscuits") - 0.1f);
			QueueIdleAnimation ();
			QueueDisplayStringWithNumber (2550);
			QueueDisplayStringWithNumber (2551);
			QueueDisplayStringWithNumber (2552);
			// The flag is set through the queue, so the fallback branch is taken only once this
			// queued sequence has reached this step.
			QueueSetFlag ("BiscuitsEaten", true);
			theCalls.QueueRemoveFromInventory ("Biscuits");
			theCalls.CollectToInventory ("Biscuits Open");
			QueueUnblockTouchEvent();
				
		} else {
			QueueDisplayStringWithNumber (2553);
			QueueDisplayStringWithNumber (2554);
			QueueDoSoundEffect("sugarbiscuitSound");
		}
	}
	public override void Interact() {
		ResetActiveItemInInventory();
		GameObject thePersistentScript2 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript2.GetComponent<FunctionCalls>();
		if (theCalls) 
			theCalls.HideInventory();

		// Same sequence as Examine; a change to one branch should be mirrored in the other.
		if (!GetFlag ("BiscuitsEaten")) {
			float IShakeAnimationTime = theCalls.GetDurationOfAnimation ("EatABiscuit") - 0.1f;
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist ("Downward");
			QueueWait (0.05f);
			QueueAnimationForProtagonist("DisplayItem");
			QueueDisplayStringWithNumber (2547);
			QueueAnimationForProtagonist ("Interact");
			QueueDoSoundEffect ("biscuit_eat");
			QueueWait (IShakeAnimationTime);
			QueueIdleAnimation ();
			QueueBlockTouchEvent ();
			QueueWait (1.2f);
			QueueDisplayStringWithNumber (2548);
			QueueAnimationForProtagonist ("Interact");
			QueueDoSoundEffect ("biscuit_eat");
			QueueWait (IShakeAnimationTime);
			QueueIdleAnimation ();
			QueueBlockTouchEvent ();
			QueueWait (1.8f);
			QueueDisplayStringWithNumber (2549);
			QueueAnimationForProtagonist ("ModifiedInteract");
			QueueDoSoundEffect ("biscuit_eat_all");
			QueueWait (theCalls.GetDurationOfAnimation ("EatAllBiscuits") - 0.1f);
			QueueIdleAnimation ();
			QueueDisplayStringWithNumber (2550);
			QueueDisplayStringWithNumber (2551);
			QueueDisplayStringWithNumber (2552);
			QueueSetFlag ("BiscuitsEaten", true);
			theCalls.QueueRemoveFromInventory ("Biscuits");
			theCalls.CollectToInventory ("Biscuits Open");
			QueueUnblockTouchEvent();

		} else {
			QueueDisplayStringWithNumber (2553);
			QueueDisplayStringWithNumber (2554);
			QueueDoSoundEffect("sugarbiscuitSound");
		}
	}
}
