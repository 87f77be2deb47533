/*
 * Unpacks the packed lunch. Examining and using it both hide the inventory and block touch input.
 * They then queue a run of numbered text strings around a downward protagonist animation and add
 * three items. Finally they queue the lunch's own removal, set the lunchUnpacked flag and unblock
 * input. The two overrides match step for step, with the block and unblock queued at either end of
 * the sequence.
 */
using UnityEngine;

public class PackedLunchInventoryScript : GeneralInventoryScript {

    public override void Examine() {
		// find call objects
		GameObject persistentTag = GameObject.FindGameObjectWithTag("PersistentTag");
		// theCalls is a shared static on ObjectInteractive, fetched again from the persistent
		// object before each use.
		ObjectInteractive.theCalls = persistentTag.GetComponent<FunctionCalls>();

		// hide inventory
		if (ObjectInteractive.theCalls) {
			ObjectInteractive.theCalls.HideInventory();
		}

		// block inputs
		QueueBlockTouchEvent();

		// display string
		QueueDisplayStringWithNumber(2538);
		QueueDisplayStringWithNumber(2539);

		// play protagonist animation
		QueueAnimationForProtagonist("Downward");

		// display some strings
		QueueDisplayStringWithNumber(2540);
		QueueDisplayStringWithNumber(2541);
		QueueDisplayStringWithNumber(2542);
		QueueDisplayStringWithNumber(2543);
		QueueDisplayStringWithNumber(2544);

		// The three items are added with direct calls, while the removal of the lunch is queued.
		ObjectInteractive.theCalls.CollectToInventory("Sandwich");
		ObjectInteractive.theCalls.CollectToInventory("Flask");
		ObjectInteractive.theCalls.CollectToInventory("Biscuits");
		ObjectInteractive.theCalls.QueueRemoveFromInventory("Packed Lunch");

		// set lunch unpacked flag
		QueueSetFlag("lunchUnpacked", true);

		// unblock inputs
		QueueUnblockTouchEvent();
	}

	public override void Interact () {
        // Clears the active inventory selection, then runs the same sequence as Examine.
        ResetActiveItemInInventory();
		// find call objects
		GameObject persistentTag = GameObject.FindGameObjectWithTag("PersistentTag");
		ObjectInteractive.theCalls = persistentTag.GetComponent<FunctionCalls>();

		// hide inventory
		if (ObjectInteractive.theCalls) {
			ObjectInteractive.theCalls.HideInventory();
		}

		// block inputs
		QueueBlockTouchEvent();

		// display string
		QueueDisplayStringWithNumber(2538);
		QueueDisplayStringWithNumber(2539);

		// play protagonist animation
		QueueAnimationForProtagonist("Downward");

		// display some strings
		QueueDisplayStringWithNumber(2540);
		QueueDisplayStringWithNumber(2541);
		QueueDisplayStringWithNumber(2542);
		QueueDisplayStringWithNumber(2543);
		QueueDisplayStringWithNumber(2544);

		ObjectInteractive.theCalls.CollectToInventory("Sandwich");
		ObjectInteractive.theCalls.CollectToInventory("Flask");
		ObjectInteractive.theCalls.CollectToInventory("Biscuits");
		ObjectInteractive.theCalls.QueueRemoveFromInventory("Packed Lunch");

		// set lunch unpacked flag
		QueueSetFlag("lunchUnpacked", true);

		// unblock inputs
		QueueUnblockTouchEvent();
	}
}
