/*
 * Examining shows one line. Interacting walks the character to the quay exit, faces upward and
 * loads room 2.
 */
using UnityEngine;

public class RacesQuayScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3308);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(2.851f, -2.35512f, 21.99f), true);
		QueueAnimationForProtagonist("Upward");
		QueueLevelLoad(2);
	}
}
