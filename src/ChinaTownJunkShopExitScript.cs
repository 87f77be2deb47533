/*
 * Interacting walks the player to the exit point, turns left-up and queues loading level 23.
 * Examining shows one line.
 */
using UnityEngine;

public class ChinaTownJunkShopExitScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3873);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-7.02f, -1.56f, 21.9f), true);
		QueueAnimationForProtagonist("LeftUpward");
		QueueLevelLoad(23);
	}
}
