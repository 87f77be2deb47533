/*
 * Examining the beach shows its description; using it walks Nelly to a fixed point and then queues
 * loading level 6.
 */
using UnityEngine;

public class VogelPeakBeachScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3385);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-4.64f, -6.28f, 21.5f), true);
		QueueLevelLoad(6);
	}
}
