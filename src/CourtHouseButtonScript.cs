/*
 * Scripts a button that opens the courthouse entrance. Its queued scene swaps the closed entrance
 * for the open one and sets manorOpen. The background script reads manorOpen on later scene starts
 * to show the entrance already open.
 */
using UnityEngine;

public class CourtHouseButtonScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3618);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(5.08F, -0.28F, 21F), true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("Upward");
		QueueInteractAnimation();
		QueueWait(0.5F);
		QueueMakeInvisibleByName("EntranceClosed");
		QueueMakeVisibleByName("EntranceOpen");
		QueueSetFlag("manorOpen", true);
		ActivateWalkwayGroup("EntranceWalkways");
		QueueAnimationForProtagonist("RightUpward");
		QueueUnblockTouchEvent();
	}
}
