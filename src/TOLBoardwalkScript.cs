/*
 * Boardwalk hotspot. Examining shows a line; interacting walks the protagonist to a fixed point,
 * faces upward and queues loading level 24.
 */
using UnityEngine;

public class TOLBoardwalkScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4044);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        MoveNellyToPosition(new Vector3(-3.84f, -2.67f, 21.0f), true);
		QueueAnimationForProtagonist("Upward");
		QueueLevelLoad(24);
	}
}
