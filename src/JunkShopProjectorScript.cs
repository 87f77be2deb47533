/*
 * Drives the projector. Before "usedFlickerby" is set, examining and interacting describe it as
 * unused. Using the Reel on it queues a sequence with blocked input that loads the reel, lowers
 * the screen, turns on the lights and ends by invoking "ShowMovieInJunkShop" on the function-calls
 * object. JunkShopBG.AfterMovie then hides the lights, raises the screen and removes the reel.
 * Items with "frame" in their name get their own line, and every item is refused while
 * "changSleeping" is true.
 */
using UnityEngine;

public class JunkShopProjectorScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3941);
		} else {
			NellyLookingDirectionTowardsThisObject();
			if (!GetFlag("usedFlickerby")) {
				QueueDisplayStringWithNumber(3942);
				QueueDisplayStringWithNumber(3943);
			} else {
				QueueDisplayStringWithNumber(3944);
			}
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3945);
		} else if (!GetFlag("usedFlickerby")) {
			MoveNellyToPosition(new Vector3(-1.629961f, -4.308849f, 21.5f));
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3946);
			QueueDisplayStringWithNumber(3947);
		} else {
			QueueDisplayStringWithNumber(3948);
		}
	}

	public override void InteractInventory (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3949);
		} else if (activeInventory.Equals("Reel")) {
			QueueBlockTouchEvent();
			MoveNellyToPosition(new Vector3(-3.098183f, -4.438849f, 22f));
			// The flag is set through the queue right after the walk, so the Examine and Interact
			// branches switch only once this step runs.
			QueueSetFlag("usedFlickerby", true);
			QueueAnimationForProtagonist("RightDownward");
			QueueDisplayStringWithNumber(3950);
			QueueWait(0.3f);
			QueueHalflongInteractAnimation();
			QueueMakeVisibleByName("ReelInRoom");
			QueueDoSoundEffect("plasticClick");
			QueueSetFlag("learKnowsShip", true);
			// ReelInRoom, shown above, is hidden again by JunkShopBG.AfterMovie, which also queues
			// a removal of "Reel".
			theCalls.QueueRemoveFromInventory("Reel");
			QueueWait(0.9f);
			QueueAnimationWithNameForObjectName("Appear", "ProjectionScreen");
			QueueDoSoundEffect("proj_down", "ProjectionScreen");
			QueueWait(0.2f);
			QueueAnimationForProtagonist ("Right");
			QueueWait(0.2f);
			QueueWait(0.5f);
			QueueAnimationForProtagonist ("Right");
			QueueWait(1f);
			QueueDisplayStringWithNumber(3951);
			QueueWait(0.3f);
			QueueDisplayStringWithNumber(3952);
			QueueWait(0.5f);
			QueueMakeVisibleByName("ProjectionLight");
			QueueMakeVisibleByName("JunkLightScreen");
			QueueWait(0.5f);
			
			// Input is unblocked before the movie call is queued, so the movie step is the last
			// one in the sequence.
			QueueUnblockTouchEvent();
			QueueInvokeInFunctionCalls("ShowMovieInJunkShop");
		} else if (activeInventory.IndexOf("frame", System.StringComparison.OrdinalIgnoreCase) >= 0) {
			QueueDisplayStringWithNumber(3957);
		} else {
			QueueDisplayStringWithNumber(3958);
		}
	}
}
