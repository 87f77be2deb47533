/*
 * The cans hold the reel. After the "changSleeping" check, interacting hands the reel over only
 * when "learFlickerby" is set, "reelCollected" is not, and "Frame open" is in the inventory; every
 * other case queues one fallback line.
 */
using UnityEngine;

public class JunkShopCansScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) QueueDisplayStringWithNumber(3905);
		else {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3906);
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) QueueDisplayStringWithNumber(3907);
		else if (GetFlag("learFlickerby") && !GetFlag("reelCollected") && ObjectIsInInventory("Frame open")) {
			MoveNellyToPosition(new Vector3(-1.634008f, -4.308849f, 21.5f), true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3908);
			QueueDisplayStringWithNumber(3909);
			QueueAnimationForProtagonist("UpwardLeft");
			QueueWait(0.5f);
			QueueDisplayStringWithNumber(3910);
			QueueHalflongInteractAnimation();
			QueuePlop();
			CollectToInventory("Reel");
			QueueMakeInvisibleByName("ReelShelf");
			// Once reelCollected is set, this branch can no longer be reached, and
			// JunkShopBG.Start keeps ReelShelf hidden.
			QueueSetFlag("reelCollected", true);
			QueueUnblockTouchEvent();
		} else {
			QueueDisplayStringWithNumber(3911);
		}
	}
}
