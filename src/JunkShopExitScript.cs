/*
 * Examining the exit turns Nelly toward it. Interacting loads level 22 either way, but Nelly is
 * walked to the door first only when "changSleeping" is false, since JunkShopBG.Start disables her
 * mover while it is true.
 */
using UnityEngine;

public class JunkShopExitScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3964);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueLevelLoad(22);
		} else {
			MoveNellyToPosition(new Vector3(4.75f, -3.54f, 21.5f));
			QueueAnimationForProtagonist("RightUpward");
			QueueLevelLoad(22);
		}
	}
}
