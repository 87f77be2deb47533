/*
 * Examining turns Nelly right-downward, queues a line, waits 0.5 seconds and turns her
 * left-upward; interacting turns her, waits 0.25 seconds and loads level 22 whatever the flags
 * are.
 */
using UnityEngine;

public class JunkShopLeaveScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist("RightDownward");
		QueueDisplayStringWithNumber(3965);
		QueueWait(0.5f);
		QueueAnimationForProtagonist("LeftUpward");
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist("RightDownward");
		QueueWait(0.25f);
		QueueLevelLoad(22);
	}
}
