/*
 * Coinage hotspot. Interacting walks to a fixed spot, then, under a touch block, plays a
 * left-facing reach and two lines separated by short waits.
 */
using UnityEngine;

public class VanZandtOfficeCoinageScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3585);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        MoveNellyToPosition(new Vector3(-1.32f, -1.76f, 21.0f), true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("Left");
		QueueWait(0.2f);
		QueueHalflongInteractAnimation();
		QueueDisplayStringWithNumber(3586);
		QueueWait(0.2f);
		QueueDisplayStringWithNumber(3587);
		QueueUnblockTouchEvent();
	}
}
